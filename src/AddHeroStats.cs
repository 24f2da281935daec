/*
 * Sells one point of the chosen hero stat for gold. Start caches the hero and the cost component,
 * shows the first price and listens to gold_update so the button is enabled only while gold covers
 * the shown cost. OnClick raises the stat, reprices and then spends the gold through that same
 * event.
 */
using UnityEngine;

public class AddHeroStats : MonoBehaviour {
	public HeroStats.Stats stat;
	public GameObject costObject;
	private GameObject _hero;
	private UpdateCost _costComponent;
	private GameContext _context;
	private bool _init = false;

	void Start () {
		_hero = FindObjectOfType<GameContext>().Hero;
		_costComponent = costObject.GetComponent<UpdateCost> ();
		_costComponent.ChangeCost (GetCost ());
		EventsManager.Register<int> ("gold_update", delegate(int value) { UpdateButton(); });
		UpdateButton ();
		_init = true;
	}

	void Update () {
		
	}

	void OnEnable() {
		if (_init) {
			UpdateButton ();
		}
	}

	void OnDisable() {
		gameObject.GetComponent<UIButton>().isEnabled = true;
	}

	void UpdateButton() {
		int cost = _costComponent.cost;
		if (GameContext.gold < cost) {
			gameObject.GetComponent<UIButton> ().isEnabled = false;
		}
		else {
			gameObject.GetComponent<UIButton> ().isEnabled = true;
		}
	}

	int GetCost() {
		// Integer division floors the stat before scaling, so a stat of 27 gives 27 / 10 = 2 and a
		// cost of 10 + 2 * 5 = 20.
		return 10 + _hero.GetComponent<HeroStats> ().GetStat (stat) / 10 * 5;
	}

	void OnClick() {
		int cost = _costComponent.cost;
		if (GameContext.gold >= cost) {
			_hero.GetComponent<HeroStats> ().AddStat (stat);
			_costComponent.ChangeCost (GetCost ());
			EventsManager.Trigger ("gold_update", -cost);
		}
	}
}
