/*
 * Keeps its label hidden until a SoulReward event writes the earned amount and shows it. OnEnable
 * hides it again whenever it is enabled before that event has fired.
 */
using UnityEngine;

public class SoulReward : MonoBehaviour {

	private bool _shouldActivate = false;
	private void Awake () {
		EventsManager.Register<int>("SoulReward", delegate(int soul) {
			gameObject.GetComponent<UILabel>().text = "YOU EARNED " + soul;
			_shouldActivate = true;
			gameObject.SetActive(true);
		});

	}

	private void OnEnable(){
		if (!_shouldActivate) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
