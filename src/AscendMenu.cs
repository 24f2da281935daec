/*
 * Computes the ascend rewards from the best level reached, shows them in two labels, and replays
 * its tween each time it is enabled.
 */
using UnityEngine;

public class AscendMenu : MonoBehaviour {
	[HideInInspector]
	public int goldReward;
	[HideInInspector]
	public int soulReward;

	public GameObject goldRewardText;
	public GameObject soulRewardText;
	// Use this for initialization
	void Start () {
		goldReward = 0;
		soulReward = 0;
		// With no maxLevel key, or the -1 stored for a new game, both rewards stay at zero.
		if (PlayerPrefs.HasKey("game.maxLevel") && PlayerPrefs.GetInt("game.maxLevel") >= 0) {
			int maxlevel = PlayerPrefs.GetInt ("game.maxLevel");
			goldReward = 10;
			soulReward = 1;
			// With maxlevel 6, i / 5 is 1 only at i = 5, so gold is 10 + 60 + 1 = 71 and soul is 1
			// + 6 + 1 = 8, and 8 * (1 + 6 / 150) = 8.32 truncates back to 8.
			for (int i = 0; i < maxlevel; i++) {
                goldReward += 10 + i/5;
				soulReward += 1 + i/5;
			}
			soulReward = (int)(soulReward * (1+maxlevel/150f));
		}
		goldRewardText.GetComponent<UILabel> ().text = goldReward.ToString ();
		soulRewardText.GetComponent<UILabel> ().text = soulReward.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		GetComponent<TweenPosition> ().ResetToBeginning ();
		GetComponent<TweenPosition> ().Play ();
	}
}
