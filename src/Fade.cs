using UnityEngine;

/// <summary>
/// Fades a UI in or out with a cover over it: In clears the cover, Out darkens it and then sends the
/// message to the faded object. It runs on UI time, as the ascend button is clicked while the game is paused.
/// </summary>
public class Fade : MonoBehaviour {
	public float duration = 0.5f;
	public UIWidget cover;

	private bool _out;
	private string _message;
	private float _timer;

	public static void In (GameObject go) {
		Begin (go, false, null);
	}

	public static void Out (GameObject go, string message) {
		Begin (go, true, message);
	}

	static void Begin (GameObject go, bool fadeOut, string message) {
		Fade fade = go.GetComponent<Fade> ();
		if (fade == null) {
			fade = go.AddComponent<Fade> ();
			GameObject cover = new GameObject ("FadeCover");
			cover.transform.parent = go.transform;
			fade.cover = cover.AddComponent<UIWidget> ();
		}
		fade._out = fadeOut;
		fade._message = message;
		fade._timer = 0f;
		fade.enabled = true;
	}

	void Update () {
		_timer += Time.unscaledDeltaTime;
		float f = Mathf.Min (_timer / duration, 1f);
		cover.color = new Color (0f, 0f, 0f, _out ? f : 1f - f);
		if (f >= 1f) {
			enabled = false;
			if (_out) {
				gameObject.SendMessage (_message);
			}
		}
	}
}
