// Stand-in for NGUI, the UI plug-in the game's scripts use, written for this project from its callers: not
// NGUI's code. Nothing is drawn; the example's host reads the labels, buttons and positions.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
}

// The host delivers no click to a disabled button, as NGUI does.
public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
}

public class UITable : MonoBehaviour {
	public float cellHeight = 40f;

	// Lays the active children out in sibling order, a row each.
	public void Reposition () {
		int row = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild (i);
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3 (0, -cellHeight * row++, 0);
			}
		}
	}
}

// Runs on UI time, so that it also plays while the game is paused; it stops itself at the end.
public class UITweener : MonoBehaviour {
	public enum Method {
		Linear,
		EaseIn,
		EaseOut
	}

	public Method method;
	public float delay;
	public float duration = 1f;
	protected float _time;
	Action _onFinished;

	public void SetOnFinished (Action callback) {
		_onFinished = callback;
	}

	public void ResetToBeginning () {
		_time = 0f;
		Sample (0f);
	}

	public void Play () {
		enabled = true;
	}

	void Update () {
		_time += Time.unscaledDeltaTime;
		if (_time < delay) {
			return;
		}
		float f = Mathf.Clamp01 ((_time - delay) / duration);
		Sample (method == Method.EaseIn ? f * f : method == Method.EaseOut ? 1f - (1f - f) * (1f - f) : f);
		if (f >= 1f) {
			enabled = false;
			if (_onFinished != null) {
				_onFinished ();
			}
		}
	}

	protected virtual void Sample (float factor) {
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	// Moves go's localPosition from where it is to pos.
	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = go.GetComponent<TweenPosition> ();
		if (tween == null) {
			tween = go.AddComponent<TweenPosition> ();
		}
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween._time = 0f;
		tween.enabled = true;
		return tween;
	}

	protected override void Sample (float factor) {
		transform.localPosition = factor >= 1f ? to : Vector3.Lerp (from, to, factor);
	}
}
