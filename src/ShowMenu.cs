/*
 * Toggles a pause menu. A click shows or hides target and menuBackground together, raises pause or
 * resume to match, and then hides every submenu in menus. Both panels are also hidden when a wave
 * finishes or the hero dies.
 */
using UnityEngine;

public class ShowMenu : MonoBehaviour {
	public GameObject[] menus;
	public GameObject target;
	public GameObject menuBackground;

	void Start(){
		target.SetActive(false);
		EventsManager.Register("waveFinished", delegate {
			target.SetActive(false);
			menuBackground.SetActive(false);
		});
		EventsManager.Register("HeroDied", delegate {
			target.SetActive(false);
			menuBackground.SetActive(false);
		});
	}

	void Update(){
	}
	
	void OnClick(){
		// The target's active state decides the direction of the toggle, so a target hidden by the
		// events above reopens on the next click.
		bool currentState = target.activeSelf;
		if(currentState) {
			target.SetActive(false);
			menuBackground.SetActive(false);
			EventsManager.Trigger("resume");
		}else{
			target.SetActive(true);
			menuBackground.SetActive(true);
			EventsManager.Trigger("pause");
		}
		foreach(GameObject menu in menus){
			menu.SetActive(false);
		}
	}
}
