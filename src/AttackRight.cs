/*
 * Handles the right attack button: it makes every widget of both attack buttons fully transparent
 * and then triggers attackright.
 */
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
		GameObject rightButton = GameObject.Find ("attack_right_button");
		UIWidget[] widgets = rightButton.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets) {
			// Color is a struct, so a copy is edited and assigned back; only the alpha changes.
			Color c = w.color;
			c.a = 0f;
			w.color = c;
		}
		
		GameObject leftButton = GameObject.Find ("attack_left_button");
		UIWidget[] widgets2 = leftButton.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets2) {
			Color c = w.color;
			c.a = 0f;
			w.color = c;
		}

		EventsManager.Trigger ("attackright");
	}
}
