/*
 * Drives one monster. It walks toward a point at its stat range on its own side, attacks on
 * arrival, and when hit flashes a color and shrinks its health bar. It may also be knocked back to
 * an offset taken from the hero's stats, then stunned for a hero-stat time before walking again.
 * The _state string holds default, attack, knocked, stuned or dead, and Update branches on it.
 * Death, DealDamage and EndAttack are public entry points for callers outside this class.
 */
using UnityEngine;

public class MonsterController : MonoBehaviour {
	public Color damaged_color = new Color(1, 0, 0, 1);
	public float restore_color_time = .5f;

	public GameObject gold_object;
	public bool knockback_immune;
	public float spawnDelay;
	public float target_height = .2f;

	private string _state = "default";
	private Vector3 _target;
	private Animator _anim;
	private float _waitTime = 0f;
	private bool _moving = true;
	private float _knocked_speed = 2f;
	protected MonsterStats _stats;

	private GameObject _health_bar;
	private Vector3 _hb_size;
	private Vector3 _knocked_target;
	private float _stunTime;
	private float _restore_color_timer = -1;
	private Color _defaultColor;
	private GameObject _hero;

	protected void Start () {
		_defaultColor = gameObject.GetComponent<SpriteRenderer>().color;
		_hero = GameObject.Find("Hero");

		_stats = GetComponent<MonsterStats>();
		// The walk target keeps the monster's side: a monster spawned at positive x stops at
		// +range, otherwise at -range, at height target_height.
		if (transform.position.x > 0)
			_target = new Vector3(_stats.range, target_height, transform.position.z);
		else
			_target = new Vector3(-_stats.range, target_height, transform.position.z);

		_anim = GetComponent<Animator>();
		_health_bar = transform.Find("Health_bar").gameObject;
		_hb_size = _health_bar.transform.localScale;
	}
	
	// Update is called once per frame
	private void Update () {
		float step = _stats.speed * Time.deltaTime;
		if (_moving) {
			transform.position = Vector3.MoveTowards(transform.position, _target, step);
		}

		// _stunTime keeps falling in every state but only matters in stuned, where dropping below
		// 0 returns the monster to default and resumes walking.
		_stunTime -= Time.deltaTime;
		if (_state == "stuned" && _stunTime < 0) {
			_state = "default";
			Move();
			_anim.SetTrigger("Move");
		}

		step = _knocked_speed * Time.deltaTime;
		if (_state == "knocked") {
			transform.position = Vector3.MoveTowards(transform.position, _knocked_target, step);
			// Exact equality works here because MoveTowards returns the target itself once it is
			// within one step.
			if (transform.position == _knocked_target) {
				_stunTime = _hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats("stun_time");
				_state = "stuned";
			}
		}
		// Arrival triggers an attack only from default. Attack then leaves default, so it fires
		// once per arrival.
		if (transform.position == _target && _state == "default") {
			Attack();
		}

		// A value of -1 marks that no color restore is pending.
		if(_restore_color_timer != -1){
			_restore_color_timer -= Time.deltaTime;
			if(_restore_color_timer <= 0){
				gameObject.GetComponent<SpriteRenderer>().color = _defaultColor;
				_restore_color_timer = -1;
			}
		}
	}

	void Move() {
		if (_state != "default")
			return ;
		_moving = true;
	}

	void StopMoving() {
		_moving = false;
	}
	
	public void TakeDamage(float power, bool knockback) {
		gameObject.GetComponent<SpriteRenderer>().color = damaged_color;
		_restore_color_timer = restore_color_time;
		_stats.current_hp -= power;
		// The health bar keeps at least 5% width while alive and drops to 0 at death. For example,
		// 3 of 100 HP shows 5%, and 40 of 100 shows 40%.
		float l = Mathf.Max (0.05f, _stats.current_hp / _stats.max_hp);
		if (_stats.current_hp <= 0)
			l = 0;
		_health_bar.transform.localScale = new Vector3(_hb_size.x * l, _hb_size.y, _hb_size.z);
		if (_stats.current_hp <= 0) {
			StopMoving();
			_state = "dead";
			_anim.SetTrigger ("Death");
			return ;
		}
		// Knockback sends the monster to x equal to the knockback stat on its own side. The
		// Attacked animation plays only if the monster was not already knocked, and a hit while
		// stunned puts it back into knocked.
		if (!knockback_immune && knockback) {
			StopMoving ();
			if (_state != "knocked")
				_anim.SetTrigger ("Attacked");
			_state = "knocked";
			float knockbackX = _hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats("knockback");
			if (transform.position.x < 0)
				knockbackX *= -1;
			_knocked_target = new Vector3(knockbackX, transform.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// Splits the gold into the largest coin count up to 5 that divides it evenly, e.g. 12 gold
	/// gives 4 coins of 3, 7 gold gives 1 coin of 7.
	/// </summary>
	public void Death() {
		GameObject container = GameObject.Find ("Gold_container");
		// Gold is raised by the gold_drop percentage and truncated; for example, 10 gold with
		// gold_drop 25 gives 12.
		int gold = (int)(_stats.gold * (1f+ (_hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats("gold_drop") / 100f)));
		if (gold > 0){
			int coinsCount = 5;
			int goldPerCoins = 1;
			while (coinsCount > 1 && gold % coinsCount != 0)
				--coinsCount;
			goldPerCoins = gold / coinsCount;
			for (int i = 0; i < coinsCount; ++i){
				GameObject coin = Instantiate (gold_object, transform.position, transform.rotation) as GameObject;
				coin.transform.parent = container.transform;
				coin.GetComponent<CoinController>().gold = goldPerCoins;
			}
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// Virtual so that subclasses can change the attack. It stops walking and leaves default, so
	/// Update does not call it again.
	/// </summary>
	public virtual void Attack() {
		StopMoving();
		_state = "attack";
		_anim.SetTrigger ("Attack");
	}

	public void DealDamage() {
		EventsManager.Trigger("DamageHero", _stats.power, gameObject);
	}

	public void EndAttack() {
	}
}
