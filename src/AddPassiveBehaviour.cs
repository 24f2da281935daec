/*
 * Sells a random new passive for soul. UpdatePassivesList counts the owned passives (value above
 * zero) and collects the unowned ones whose restriction that count meets. The price grows with the
 * count, and UpdateButton shows it and enables the button only when soul covers it and a candidate
 * is left. Each purchase rebuilds the list, because owning one more passive raises the price and
 * can unlock further passives.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddPassiveBehaviour : MonoBehaviour {
	private int _nbPassives;
    private int _currentCost;
    private List<string> _passivesList = new List<string>();
	private GameObject _costObj;
	private GameObject _hero;
	private bool _init = false;

	void Start () {
		_hero = FindObjectOfType<GameContext> ().Hero;
        _costObj = GameObject.Find("AddPassiveButton/SoulAmount");
        UpdatePassivesList();
        EventsManager.Register<int>("SoulUpdate", delegate (int value) { UpdateButton(); });
        UpdateButton ();
		_init = true;
	}

	void UpdatePassivesList () {
		_passivesList.Clear ();
		var passives = _hero.GetComponent<HeroPassives>().passives;
		var restrictions = _hero.GetComponent<HeroPassives>().GetPassivesRestriction();
		_nbPassives = 0;
		foreach (KeyValuePair<string, int> kv in passives) {
			if(kv.Value > 0) {
                _nbPassives++;
            }
		}
		foreach (KeyValuePair<string, int> kv in passives) {
			// A passive is offered only while unowned and once its restriction value is at most
			// the number already owned, so a restriction of 2 needs two owned passives.
			if (kv.Value == 0 && restrictions[kv.Key] <= _nbPassives) {
                _passivesList.Add(kv.Key);
			}
		}
		UpdateButton ();
	}

	void OnEnable() {
		if (_init) {
			UpdateButton ();
		}
	}

	void OnDisable() {
		gameObject.GetComponent<UIButton>().isEnabled = true;
	}
	int GetCost () {
		// The price grows by a factor of 1.55 per owned passive and is then truncated: with 0
		// owned it is 5, with 2 owned it is (int)(5 * 2.4025) = 12.
		return (int) (5 * Mathf.Pow (1.55f, _nbPassives));
	}

	void UpdateButton() {
		_currentCost = GetCost ();
		_costObj.GetComponent<UILabel> ().text = _currentCost.ToString ();
		if (_currentCost > GameContext.soul || _passivesList.Count == 0) {
			gameObject.GetComponent<UIButton> ().isEnabled = false;
		}
		else {
			gameObject.GetComponent<UIButton> ().isEnabled = true;
		}
	}

	void OnClick() {
		if (GameContext.soul >= _currentCost && _passivesList.Count > 0) {
			// A negative amount on SoulUpdate deducts the price; the pick and the rebuild of the
			// list follow.
			EventsManager.Trigger ("SoulUpdate", -_currentCost);
            int passindex = Random.Range(0, _passivesList.Count);
            _hero.GetComponent<HeroPassives>().UpgradePassive(_passivesList[passindex]);
            _passivesList.RemoveAt(passindex);
            UpdatePassivesList();
		}
	}

	void Update () {

	}
}
