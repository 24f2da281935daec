using UnityEngine;

public class DelayButton : MonoBehaviour {
	private float _timer;
	public float delay = 1f;
	// Use this for initialization
	void Start () {
		// Disabled until delay seconds have passed.
		GetComponent<UIButton>().isEnabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// A negative timer marks the delay as done.
		if (_timer < 0) {
			return;
		}
		_timer += Time.deltaTime;
		if (_timer >= delay) {
			GetComponent<UIButton>().isEnabled = true;
			_timer = -1f;
		}
	}
}
