/*
 * Hides every target at Start and shows them all when clicked; nothing in this class hides them
 * again.
 */
using UnityEngine;

public class ShowObjectButton : MonoBehaviour {
	public GameObject[] targets;

	void Start() {
		foreach (GameObject t in targets) {
			t.SetActive(false);
		}
	}

	void Update() {
	}

	private void OnClick() {
		foreach (GameObject t in targets) {
			t.SetActive(true);
		}
	}
}
