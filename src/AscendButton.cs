/*
 * Starts a new run after an ascend: the level goes back to 0 and the save is flagged as a new
 * game, the gold reward is stored for that start and the soul reward is granted at once.
 */
using UnityEngine;

public class AscendButton : MonoBehaviour {
	public GameObject ascendMenu;
	bool _clicked = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		// Once clicked, further clicks return early, so the rewards cannot be granted twice before
		// the level reloads.
		if (_clicked) {
			return;
		} else {
			_clicked = true;
		}
		GameContext.currentLevel = 0;
		PlayerPrefs.SetInt ("game.currentLevel", 0);
		PlayerPrefs.SetInt ("game.newGame", 1);
		PlayerPrefs.SetInt ("game.ascendGold", ascendMenu.GetComponent<AscendMenu> ().goldReward);
		EventsManager.Trigger ("SoulUpdate", ascendMenu.GetComponent<AscendMenu> ().soulReward);
		EventsManager.Trigger ("nextLevel");
	}
}
