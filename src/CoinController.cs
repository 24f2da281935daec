using UnityEngine;

public class CoinController : MonoBehaviour {
	public int gold;
	Vector3 _dir;
	string _state;
	float _floor;
	float _time;
	float _autoPickTime = 3;
	float _pickDistance = 0.3f;
	bool _destroyed = false;

	void Start () {
		_state = "dropping";
		float x = Random.Range (-0.01f, 0.01f);
		float y = Random.Range (0f, 0.02f);
		float z = 0;
		_dir = new Vector3 (x, y, z);
		// Each coin lands at its own random height between 0 and 0.05.
		_floor = Random.Range (0f, 0.05f);
		EventsManager.Register ("waveFinished", delegate() {
			if (!_destroyed) {
				ToGold ();
			}
		});
	}
	
	void Update () {
		_time += Time.deltaTime;
		// The coin is collected automatically after 3 seconds, whether or not it has landed.
		if (_time >= _autoPickTime && !_destroyed) {
			ToGold ();
			return;
		}
		if (_state == "dropping") {
			// Falling speed changes per frame, not per second.
			_dir.y -= 0.003f;
			transform.position += _dir;
			if (transform.position.y <= _floor) {
				_state = "default";
				transform.position = new Vector3(transform.position.x, _floor, transform.position.z);
			}
		}	
	}

	public void ToGold() {
		EventsManager.Trigger ("spawn_text", "gold_text", transform.position, gold.ToString ());
		EventsManager.Trigger ("gold_update", gold);
		Destroy (gameObject);
		// The flag stops the still-registered waveFinished handler and the automatic pick-up from
		// collecting this coin again.
		_destroyed = true;
	}

	void OnMouseDown() {
		//get all coins and get them if not too far from the mouse position
		GameObject[] coins = GameObject.FindGameObjectsWithTag ("goldCoin");
		foreach (GameObject coin in coins) {
			// The clicked coin is skipped here because it is collected after the loop.
			if(Vector3.Distance(coin.transform.position, transform.position) < _pickDistance && coin != gameObject) {
				coin.GetComponent<CoinController>().ToGold();
			}
		}
		ToGold ();
	}
}
