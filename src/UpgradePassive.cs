/*
 * Upgrade button for one hero passive. It shows the next cost through an UpdateCost component and
 * enables itself only when GameContext.soul covers that cost. It refreshes when enabled after
 * Start and on every SoulUpdate event, and a click upgrades the passive and raises SoulUpdate with
 * the negative cost.
 */
using UnityEngine;

public class UpgradePassive : MonoBehaviour {

	public string passiveName;
	public GameObject costObject;

	private GameObject _hero;
	private UpdateCost _costComponent;
	private GameContext _context;
	private bool _init = false;

	private void Start () {
		_init = true;
		_hero = FindObjectOfType<GameContext>().Hero;
		_costComponent = costObject.GetComponent<UpdateCost>();
		EventsManager.Register<int>("SoulUpdate", delegate(int value) {
			UpdateButton();
		});
		UpdateButton ();
	}

	private void Update () {
	}

	private void OnEnable(){
		if (_init) {
			UpdateButton();
		}
	}

	private void OnDisable(){
		// Disabling resets the button to enabled, so its state is decided again by UpdateButton on
		// the next enable.
		gameObject.GetComponent<UIButton>().isEnabled = true;
	}

	private int GetCost() {
		// Cost grows by a factor of 1.4 per level, truncated: level 1 costs 10, and level 3 costs
		// 10 * 1.96 = 19.
		return (int)(10 * Mathf.Pow (1.4f, _hero.GetComponent<HeroPassives>().passives[passiveName] - 1));
	}

	private void UpdateButton() {
		// A passive the hero lacks gets cost -1, which disables the button below.
		if (_hero.GetComponent<HeroPassives>().passives.ContainsKey(passiveName))
			_costComponent.ChangeCost(GetCost());
		else
			_costComponent.ChangeCost(-1);
		int cost = _costComponent.cost;
		if (GameContext.soul < cost || cost == -1) {
			gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		else{
			gameObject.GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	private void OnClick() {
		int cost = _costComponent.cost;
		// Soul is checked again on click in case it changed since the button state was set.
		if (GameContext.soul < cost) {
			return;
		}
		_hero.GetComponent<HeroPassives>().UpgradePassive(passiveName);
		_costComponent.ChangeCost(_hero.GetComponent<HeroPassives>().passives[passiveName] * 10); 
		EventsManager.Trigger("SoulUpdate", -cost);
	}
}
