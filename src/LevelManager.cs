/*
 * Activates one background and one spawner chosen by level and deactivates the rest. The choice
 * changes every 5 levels and cycles: level 12 with 3 backgrounds gives 12 / 5 = 2, and 2 % 3 = 2.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public GameObject[] backgrounds;
	public GameObject[] spawners;

	// Use this for initialization
	void Start () {
		int current_background = (GameContext.currentLevel / 5) % backgrounds.Length;
		for (int i = 0; i < backgrounds.Length; i++) {
			if (i != current_background) {
				backgrounds[i].SetActive(false);
			}
		}
		backgrounds [current_background].SetActive (true);

		int current_spawn = (GameContext.currentLevel / 5) % spawners.Length;
		for (int i = 0; i < spawners.Length; i++) {
			if (i != current_spawn) {
				spawners[i].SetActive(false);
			}
		}
		spawners [current_spawn].SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
