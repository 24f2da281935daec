/*
 * Slides a wave name in from x -3000 to the center over one second when NewWave receives a name
 * different from the current one. Only the first tween gets nextStep as its finish callback.
 */
using UnityEngine;

public class WaveTextBehaviour : MonoBehaviour {

	private string _current_wave = "";
	private bool _first = true;

	void Start () {
	
	}

	void Update () {
	
	}

	public void NewWave (string name) {
		if (name == _current_wave)
			return ;
		_current_wave = name;
		GetComponent<UILabel>().text = name;
		TweenPosition tween = TweenPosition.Begin(gameObject, 1f, new Vector3(0, 0,0));
		tween.from = new Vector3(-3000, 0, 0);
		tween.method = UITweener.Method.EaseOut;
		if (_first) {
			tween.SetOnFinished(nextStep);
			_first = false;
		}
	}

	public void nextStep () {
		// The label leaves only if it actually came to rest at x 0.
		if (transform.position.x == 0) {
			ExitScreen();
		}
	}

	public void ExitScreen () {
		// Slides the label out to x 3000 over one second after a one-second pause.
		TweenPosition tween = TweenPosition.Begin(gameObject, 1f, new Vector3(3000, 0,0));
		tween.from = new Vector3(0, 0, 0);
		tween.method = UITweener.Method.EaseIn;
		tween.delay = 1f;
	}
}
