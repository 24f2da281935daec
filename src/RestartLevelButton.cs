/*
 * Button handler that raises nextLevel on its first click only; _clicked makes every later click
 * do nothing.
 */
using UnityEngine;

public class RestartLevelButton : MonoBehaviour {

	private bool _clicked = false;

	private void Start () {
	}

	private void Update () {
	}

	private void OnClick () {
		if(_clicked == true) {
			return;
		}
		_clicked = true;
		EventsManager.Trigger("nextLevel");
	}
}
