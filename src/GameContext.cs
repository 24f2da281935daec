/*
 * Holds the run's shared state in statics (gold, soul, current level) mirrored to PlayerPrefs, and
 * wires the game-wide events. Awake loads the save or starts a new one, then registers the
 * handlers; Start seeds randomness, toggles the configured objects, fades in and refreshes the
 * labels. Deltas sent on gold_update and SoulUpdate go through UpdateGold and UpdateSoul, which
 * add, save and refresh. nextLevel fades out and reloads the scene, which runs all of this again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameContext : MonoBehaviour {
	public static int gold = 42;
	public static int soul = 42;
	public static int currentLevel = 0;
	public static bool newGame = false;

	public UILabel[] _goldTexts;
	public UILabel[] _soulTexts;
	public GameObject[] toActivateOnStart;
	public GameObject[] toDesactivateOnStart;
	public GameObject Spawner;
	public GameObject WaveText;
	public GameObject Hero;
	public GameObject Infos;
	public GameObject EndMenu;
	public GameObject DeathMenu;

	void InitValues() {
		gold = PlayerPrefs.GetInt ("game.gold");
		soul = PlayerPrefs.GetInt ("game.soul");
		currentLevel = PlayerPrefs.GetInt("game.currentLevel");

		// Whenever we create a new save file
		if (!PlayerPrefs.HasKey ("game.newGame") || PlayerPrefs.GetInt ("game.newGame") == 1) {
			print ("newGame");
			newGame = true;
			currentLevel = 0;
			PlayerPrefs.SetInt ("game.currentLevel", currentLevel);
			// A maxLevel of -1 means no wave has been finished, which the ascend menu reads as no
			// rewards.
			PlayerPrefs.SetInt ("game.maxLevel", -1);

			// New initial gold value
			gold = 8;
			// The gold reward stored by the ascend button is added to the starting 8.
			if (PlayerPrefs.HasKey ("game.ascendGold")) {
				gold += PlayerPrefs.GetInt ("game.ascendGold");
			}
			PlayerPrefs.SetInt ("game.gold", gold);
			// Soul carries over into a new game; only a save with no soul key at all starts at
			// zero.
			if (PlayerPrefs.HasKey("game.soul")) {
				soul = PlayerPrefs.GetInt("game.soul");
			} else {
				soul= 0;
				PlayerPrefs.SetInt ("game.soul", soul);
			}

			PlayerPrefs.SetInt ("game.newGame", 0);

			//Reset all skills to max cooldown
			PlayerPrefs.DeleteKey("hero.tornadocooldown");
			PlayerPrefs.DeleteKey("hero.superpowercooldown");
			PlayerPrefs.DeleteKey("hero.invulnerabilitycooldown");
		}
	}

	// Use this for initialization
	void Awake () {
		// timeScale outlives a scene reload too: a level loaded from the paused menu (ascend) starts unpaused.
		Time.timeScale = 1;
		InitValues ();
		// This runs in Awake so the handlers exist before other components trigger events from
		// their Start methods.
		EventsManager.Reset ();
		EventsManager.Register<int> ("gold_update", delegate(int g) {
			UpdateGold(g);
		});

		EventsManager.Register<int> ("SoulUpdate", delegate(int s) {
			UpdateSoul(s);
		});

		// SoulReward and SoulUpdate add to soul in the same way.
		EventsManager.Register<int> ("SoulReward", delegate(int s) {
			UpdateSoul(s);
		});

		EventsManager.Register ("nextLevel", delegate() {
			// The level is saved before the fade; OnFadeFinished, named here, reloads the scene.
			PlayerPrefs.SetInt("game.currentLevel", currentLevel);
			Fade.Out (gameObject, "OnFadeFinished");
		});

		EventsManager.Register ("ReviewButton", delegate() {
			string url = "market://details?id=com.quadeno.statichero";
			Application.OpenURL(url);
			PlayerPrefs.SetInt ("game.review", 1);
		});

		EventsManager.Register ("waveFinished", delegate() {
			if (PlayerPrefs.HasKey ("game.maxLevel")) {
				// Keeps the highest level finished; a missing key is set to 0, not to the current
				// level.
				PlayerPrefs.SetInt ("game.maxLevel", Mathf.Max(PlayerPrefs.GetInt ("game.maxLevel"), currentLevel));
			} else {
				PlayerPrefs.SetInt ("game.maxLevel", 0);
			}
			EndMenu.SetActive (true);
		});

		EventsManager.Register ("HeroDied", delegate() {
			// Death drops back to the start of the current block of five levels: level 13 becomes
			// 10, and level 10 stays 10.
			currentLevel = Mathf.Max (0, currentLevel - (currentLevel % 5));
			PlayerPrefs.SetInt ("game.currentLevel", currentLevel);
			Destroy(GameObject.Find("Monsters_container"));
			Hero.GetComponent<HeroStats>().enabled = false;
			Hero.SetActive (false);
			Spawner.SetActive (false);
			DeathMenu.SetActive (true);
		});

		EventsManager.Register ("pause", delegate() {
			// A timeScale of 0 stops every update driven by Time.deltaTime, such as coin drops and
			// regeneration, until resume sets it back to 1.
			Time.timeScale = 0;

		});
		EventsManager.Register ("resume", delegate() {
			Time.timeScale = 1;
		});

		EventsManager.Register<string> ("newwave", delegate(string name) {
			WaveText.GetComponent<WaveTextBehaviour> ().NewWave (name);
		});

		EventsManager.Register ("DismissInfos", delegate() {
			Infos.SetActive (false);
		});

		EventsManager.Register ("passivesInitialized", delegate() {
			// A stored range key credits soul once: the sum of (int)(10 * 1.4^i) for i below range
			// - 1, plus the current new-passive price. Range 2 with no passives owned gives 10 + 5
			// = 15, and the key is then deleted.
			if (PlayerPrefs.HasKey ("range")) {
				Infos.SetActive (true);
				int hidden = PlayerPrefs.GetInt ("range");
				int gainedSoul = 0;
				for (int i = 0; i < hidden - 1; i++) {
					gainedSoul += (int) (10 * Mathf.Pow (1.4f, i));
				}
				int nbPassives = 0;
				var passives = Hero.GetComponent<HeroPassives>().passives;
				foreach (KeyValuePair<string, int> kv in passives) {
					if(kv.Value > 0) {
						nbPassives++;
					}
				}
				// Same formula as the new-passive price in AddPassiveBehaviour.
				int addedSoul = (int) (5 * Mathf.Pow (1.55f, nbPassives));
				gainedSoul += addedSoul;
				soul += gainedSoul;
				PlayerPrefs.SetInt("game.soul", soul);
				PlayerPrefs.DeleteKey("range");
			}
		});
	}

	// Use this for initialization
	void Start () {
		// TickCount can be negative, hence the absolute value.
		int seed = System.Math.Abs (System.Environment.TickCount);
		UnityEngine.Random.InitState (seed);
		for (int i = 0; i < toActivateOnStart.Length; i++) {
			toActivateOnStart [i].SetActive (true);
		}
		for (int i = 0; i < toDesactivateOnStart.Length; i++) {
			toDesactivateOnStart [i].SetActive (false);
		}
		if (newGame) {
			newGame = false;
		}
		Fade.In (gameObject);
		// Zero deltas only save the current values and write them to the labels.
		UpdateGold (0);
		UpdateSoul (0);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	void UpdateGold(int g) {
		gold += g;
		PlayerPrefs.SetInt ("game.gold", gold);
		for (int i = 0; i < _goldTexts.Length; i++) {
			_goldTexts [i].text = gold.ToString ();
		}
	}

	void UpdateSoul(int s) {
		soul += s;
		PlayerPrefs.SetInt ("game.soul", soul);
		for (int i = 0; i < _soulTexts.Length; i++) {
			_soulTexts [i].text = soul.ToString ();
		}
	}

	void OnFadeFinished () {
		// Reloading the scene runs Awake and InitValues again with the saved level.
		Application.LoadLevel ("game_scene");
	}
}
