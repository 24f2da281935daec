/*
 * Derives the hero's combat and skill numbers from its base stats and passive values into
 * advancedStats, which other components read by key. UpdateAdvancedStats recomputes each listed
 * entry and then triggers HeroHpUpdate and herostatsupdated; it runs in Start and on every
 * updateherostats event. current_hp is not among those entries, so it keeps its value across
 * recomputes. Update regenerates current_hp in fixed steps until the hero dies or the wave ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAdvancedStats : MonoBehaviour {
	private float DEFAULT_POWER = 5;
	private float DEFAULT_HP = 100;
	private float DEFAULT_REGEN_STEP = 1;
	private float DEFAULT_REGEN = 0;
	private float DEFAULT_CRITICAL_CHANCE = 5;
	private float DEFAULT_CRITICAL_DAMAGE = 25;
	private float DEFAULT_EVASION_CHANCE = 0;
	private float DEFAULT_RANGE = 0.27f;
	private float DEFAULT_KNOCK_BACK = 0.4f;
	private float DEFAULT_STUN_TIME = 1f;
	private float DEFAULT_TORNADO_DURATION = 2f;
	private float DEFAULT_TORNADO_COOLDOWN = 30f;
	private float DEFAULT_SUPERPOWER_DURATION = 4f;
	private float DEFAULT_SUPERPOWER_COOLDOWN = 60f;
	private float DEFAULT_INVULNERABILITY_DURATION = 2f;
	private float DEFAULT_INVULNERABILITY_COOLDOWN = 90f;
	
	private float POWER_PER_STR = 1;
	private float SUPERPOWER_MULTIPLIER = 2;
	private float HP_PER_STR = 1;
	private float CRIT_DAMAGE_PER_DEX = 0.2f;
	private float CD_PER_INT = 0.5f;
	private float HP_PER_VIT = 5;
	private float REGEN_PER_VIT = 0.5f;
	private float GOLD_PER_LUCK = 0.15f;
	private float EVASION_PER_LUCK = 0.5f;
	
	/// <summary>
	/// The crit and evasion caps are percentages; CD_LIMIT is also a percentage and is divided by
	/// 100 in GetSkillCooldown.
	/// </summary>
	private float CRIT_CHANCE_LIMIT = 75;
	private float EVASION_LIMIT = 75;
	private float CD_LIMIT = 75;
	
	HeroPassives _passives;
	HeroStats _stats;
	[HideInInspector]
	public bool superpowerSkill = false;
	public Dictionary<string, float> advancedStats = new Dictionary<string, float>();

	/// <summary>
	/// Set by HeroDied or waveFinished and never cleared in this class, so regeneration stops for
	/// the rest of the scene.
	/// </summary>
	bool _stopRegen = false;
	float _time = 0f;

	// Use this for initialization
	void Start () {
		_passives = GetComponent<HeroPassives> ();
		_stats = GetComponent<HeroStats> ();
		UpdateAdvancedStats ();
		EventsManager.Register ("updateherostats", UpdateAdvancedStats);	

		// The hero starts at full health, which needs max_hp from the recompute just above.
		advancedStats["current_hp"] = advancedStats["max_hp"];
		EventsManager.Trigger ("HeroHpUpdate");

		//register for HeroDied => stop regen
		EventsManager.Register("HeroDied", delegate(){ 
			_stopRegen = true;
		});

		//register for waveFinished => stop regen
		EventsManager.Register("waveFinished", delegate(){ 
			_stopRegen = true;
		});
	}

	//Update stats per stats : dex/int/luck/vit/str
	public void UpdateAdvancedStats ()
	{
		advancedStats ["power"] = GetPower();
		advancedStats ["max_hp"] = GetMaxHp();
		advancedStats ["regen"] = GetRegen();
		advancedStats ["regen_step"] = GetRegenStep();
		advancedStats ["crit_chance"] = GetCriticalChance();
		advancedStats ["crit_damage"] = GetCriticalDamage();
		advancedStats ["evasion"] = GetEvasionChance();
		advancedStats ["range"] = GetRange();
		advancedStats ["knockback"] = GetKnockBack();
		advancedStats ["stun_time"] = GetStunTime();
		advancedStats ["gold_drop"] = GetGoldModifier();
		advancedStats ["soul_drop"] = GetSoulModifier();
		advancedStats ["life_leech"] = GetLifeLeech();
		advancedStats ["reflect"] = GetReflect();
		advancedStats ["tornado_duration"] = GetTornadoDuration();
		advancedStats ["tornado_cooldown"] = GetTornadoCooldown();
		advancedStats ["superpower_duration"] = GetSuperPowerDuration();
		advancedStats ["superpower_cooldown"] = GetSuperPowerCooldown();
		advancedStats ["invulnerability_duration"] = GetInvulnerabilityDuration();
		advancedStats ["invulnerability_cooldown"] = GetInvulnerabilityCooldown();
		EventsManager.Trigger ("HeroHpUpdate");
		EventsManager.Trigger ("herostatsupdated");
	}

	public float GetAdvancedStats(string stats)
	{
		// An unknown key throws KeyNotFoundException, and current_hp exists only once Start has
		// run.
		return advancedStats [stats];
	}

	public void SetAdvancedStats(string stats, float value) {
		advancedStats[stats] = value;
	}

	public float GetPower ()
	{
		// Base stats count from 1, so strength 1 gives the default 5. The flat passive is added
		// before the percent passive multiplies: strength 11, attack_power 2 and power_percent 50
		// give (5 + 10 + 2) * 1.5 = 25.5, or 51 with superpowerSkill.
		float power = DEFAULT_POWER + POWER_PER_STR * (_stats.strength - 1);
		power += _passives.GetPassiveValue("attack_power");
		power *= 1 + _passives.GetPassiveValue("power_percent")/100f;
		// The flag only takes effect at the next recompute, because power is read from the
		// dictionary.
		if(superpowerSkill) {
			power *= SUPERPOWER_MULTIPLIER;
		}
		return power;
	}

	public float GetMaxHp ()
	{
		// Strength 1 and vitality 3 give 100 + 0 + 10 = 110 before passives.
		float hp = DEFAULT_HP + HP_PER_STR * (_stats.strength - 1) + HP_PER_VIT * (_stats.vitality - 1);
		hp += _passives.GetPassiveValue ("health_point");
		hp *= 1 + _passives.GetPassiveValue ("life_percent") / 100f;
		return hp;
	}

	public float GetRegen ()
	{
		float reg = DEFAULT_REGEN + REGEN_PER_VIT * (_stats.vitality - 1);
		// The percent passive only scales the vitality part, so at vitality 1 regeneration stays
		// 0.
		reg *= 1 + _passives.GetPassiveValue ("regeneration") / 100f;
		return reg;
	}

	public float GetRegenStep ()
	{
		return DEFAULT_REGEN_STEP;
	}

	public float GetCriticalChance ()
	{	
		// 0% chance at min -- at max 2% loss compared to linear growth (50 vs 51 at max dex)
		float crit = (1- Mathf.Pow (1 - (_stats.dexterity - 1f) / 1000 , 2)) * CRIT_CHANCE_LIMIT + DEFAULT_CRITICAL_CHANCE;
		crit += _passives.GetPassiveValue("crit_chance");
		return Mathf.Min(CRIT_CHANCE_LIMIT, crit);
	}

	public float GetCriticalDamage ()
	{
		float cdamage = DEFAULT_CRITICAL_DAMAGE + (CRIT_DAMAGE_PER_DEX * (_stats.dexterity - 1));
		cdamage += _passives.GetPassiveValue("crit_damage");
		return cdamage;
	}

	public float GetEvasionChance ()
	{
		// ~ same as critical
		float evasion = (1- Mathf.Pow (1 - (_stats.dexterity + _stats.luck - 1f) / 2000, 2)) * EVASION_LIMIT + DEFAULT_EVASION_CHANCE;
		evasion += _passives.GetPassiveValue("evasion");
		return Mathf.Min (EVASION_LIMIT, evasion);
	}

	public float GetRange ()
	{
		return DEFAULT_RANGE;
	}

	public float GetKnockBack ()
	{
		return DEFAULT_KNOCK_BACK;
	}

	public float GetStunTime ()
	{
		return DEFAULT_STUN_TIME * (1 + _passives.GetPassiveValue("stun_duration") / 100f);
	}

	public float GetGoldModifier ()
	{
		// Additive bonus: luck 21 gives 0.15 * 20 = 3, plus the gold_drop passive.
		float goldBonus = GOLD_PER_LUCK * (_stats.luck - 1) + _passives.GetPassiveValue("gold_drop"); 
		return goldBonus;
	}

	public float GetSoulModifier ()
	{
		float soulBonus = _passives.GetPassiveValue("soul_drop"); 
		return soulBonus;
	}

	public float GetSkillCooldown ()
	{
		// Returns a fraction of the cooldown to remove. Intelligence 501 gives 0.75 * 0.75 =
		// 0.5625, so the tornado's 30 becomes 30 * 0.4375 = 13.125.
		return (1 - Mathf.Pow (1 - (_stats.intelligence - 1) / 1000f , 2)) * (CD_LIMIT / 100f);
	}

	public float GetTornadoDuration ()
	{
		return DEFAULT_TORNADO_DURATION * (1 + _passives.GetPassiveValue ("tornado_duration") / 100f);
	}

	public float GetTornadoCooldown ()
	{
		return DEFAULT_TORNADO_COOLDOWN * (1 - GetSkillCooldown ());
	}

	public float GetSuperPowerDuration ()
	{
		return DEFAULT_SUPERPOWER_DURATION * (1 + _passives.GetPassiveValue ("superpower_duration") / 100f);
	}

	public float GetSuperPowerCooldown ()
	{
		return DEFAULT_SUPERPOWER_COOLDOWN * (1 - GetSkillCooldown ());
	}

	public float GetInvulnerabilityDuration ()
	{
		return DEFAULT_INVULNERABILITY_DURATION * (1 + _passives.GetPassiveValue ("invulnerability_duration") / 100f);
	}

	public float GetInvulnerabilityCooldown ()
	{
		return DEFAULT_INVULNERABILITY_COOLDOWN * (1 - GetSkillCooldown ());
	}


	public float GetLifeLeech ()
	{
		return _passives.GetPassiveValue ("life_leech");
	}
	
	public float GetReflect ()
	{	
		return _passives.GetPassiveValue("reflect");
	}

	// Update is called once per frame
	void Update () {
		_time += Time.deltaTime;
		if (_stopRegen) {
			return;
		}
		// Long frames catch up step by step. Each step adds regen only while below max_hp, clamps
		// to max_hp, and announces the hit points even when they are already full.
		while (_time > advancedStats["regen_step"]) {
			if(advancedStats ["current_hp"] < advancedStats["max_hp"]) {
				advancedStats ["current_hp"] += advancedStats["regen"];
				if(advancedStats ["current_hp"] > advancedStats ["max_hp"]) {
					advancedStats ["current_hp"] = advancedStats ["max_hp"];
				}
			}
			EventsManager.Trigger("HeroHpUpdate");
			_time -= advancedStats["regen_step"];
		}
	}
}
