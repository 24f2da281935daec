using UnityEngine;

public class AttackRight : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick() {
		//hide both buttons
		GameObject o = GameObject.Find ("attack_right_button");
		// Same hiding as AttackLeft: alpha goes to zero on every widget of both buttons, and the
		// objects stay active.
		UIWidget[] widgets = o.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets) {
			Color c = w.color;
			c.a = 0f;
			w.color = c;
		}
		
		GameObject o2 = GameObject.Find ("attack_left_button");
		UIWidget[] widgets2 = o2.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets2) {
			Color c = w.color;
			c.a = 0f;
			w.color = c;
		}

		// The event fires after both buttons are hidden.
		EventsManager.Trigger ("attackright");
	}
}
