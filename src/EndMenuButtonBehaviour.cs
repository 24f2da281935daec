using UnityEngine;

public class EndMenuButtonBehaviour : MonoBehaviour {
	public enum PosEnum {
		LEFT,
		RIGHT
	}

	public PosEnum position;
	bool _clicked = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		// Ignores repeat clicks so nextLevel fires once.
		if (_clicked) {
			return;
		} else {
			_clicked = true;
		}
		// Right advances one level; left replays the current level.
		if (position == PosEnum.RIGHT) {
			GameContext.currentLevel += 1;
		}
		EventsManager.Trigger ("nextLevel");
	}
}
