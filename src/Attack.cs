using UnityEngine;

public class Attack : MonoBehaviour {
	public string side = "left";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPress(bool isPressed) {
		// Fires only on press down, not on release. The event name is "attack" plus side.
		if (!isPressed) {
			return;
		}
		EventsManager.Trigger ("attack" + side);
	}
}
