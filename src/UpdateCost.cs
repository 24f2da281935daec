/*
 * Holds a cost and mirrors it into this object's UILabel. ChangeCost fetches the label itself if
 * it runs before Start.
 */
using UnityEngine;

public class UpdateCost : MonoBehaviour {
	public int cost = 10;
	private UILabel _text;

	private void Start () {
		_text = gameObject.GetComponent<UILabel>();
		_text.text = cost.ToString();
	}

	private void Update () {
	}

	public void ChangeCost(int value) {
		if (!_text) {
			_text = gameObject.GetComponent<UILabel>();
		}
		cost = value;
		_text.text = cost.ToString();
	}
}
