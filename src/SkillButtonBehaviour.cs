/*
 * Skill button that stays grey with an intelligence requirement until the hero's INTELLIGENCE
 * reaches intUnlock. A click raises skillEvent and starts a cooldown read from the hero's advanced
 * stats. The cooldown counts down each frame and is saved to PlayerPrefs, so it carries over
 * between loads. The value -42 means that no cooldown is running.
 */
using UnityEngine;

public class SkillButtonBehaviour : MonoBehaviour {
	public string skillEvent = string.Empty;
	public int intUnlock;
	public string skillName;
	public GameObject text;
	private GameObject _hero;

	private float _currentCooldown;
	private bool _unlocked;

	private void Start () {
		// A saved cooldown resumes where it stopped; without one the sentinel is used.
		if (PlayerPrefs.HasKey("hero." + skillName + "cooldown"))
			_currentCooldown = PlayerPrefs.GetFloat("hero." + skillName + "cooldown");
		else
			_currentCooldown = -42f;
		_hero = GameObject.Find("Hero");
		text.SetActive(true);
		this.GetComponent<UISprite>().color  = new Color(.35f, .35f, .35f);
		text.GetComponent<UILabel>().text = intUnlock + " Int\nto unlock";
		EventsManager.Register("herostatsupdated", delegate{
			CheckUnlock();
		});
		CheckUnlock();
	}

	private void CheckUnlock() {
		if (_hero.GetComponent<HeroStats>().GetStat(HeroStats.Stats.INTELLIGENCE) >= intUnlock) {
			// While a cooldown runs, the intelligence check does not unlock the button; Update
			// unlocks it when the cooldown ends.
			if (_currentCooldown <= -42f) {
				Unlock();
			}
		}
	}

	private void Unlock(){
		this.GetComponent<UISprite>().color = new Color(1, 1, 1);
		text.SetActive(false);
		_unlocked = true;
	}
	
	private void Update() {
		if (_currentCooldown <= -42f) {
			return;
		}
		_currentCooldown -= Time.deltaTime;
		if (_currentCooldown <= 0) {
			_currentCooldown = -42f;
			Unlock();
		}
		// The label shows whole seconds, truncated, so 3.7 shows 3. Once the value has been set to
		// the sentinel, the label is left as it is.
		if (_currentCooldown >= 0)
			text.GetComponent<UILabel>().text = ((int) _currentCooldown) + "";
		// The sentinel is saved too, so the next Start sees no cooldown running.
		PlayerPrefs.SetFloat("hero." + skillName + "cooldown", _currentCooldown);
	}
	
	void OnClick(){
		if (!_unlocked)
			return ;
		_unlocked = false;
		this.GetComponent<UISprite>().color = new Color(.35f, .35f, .35f);
		_currentCooldown = _hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats(skillName + "_cooldown");
		text.GetComponent<UILabel>().text = ((int) _currentCooldown) + "";
		text.SetActive(true);
		EventsManager.Trigger(this.skillEvent);
	}
}
