/*
 * Moves its object upward at speed units per second once delay seconds have passed, and destroys
 * it after it has risen distance units.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour {
	public float delay;
	public float distance = 0.2f;
	public float fadeoutPoint = 0.1f;
	public float speed = 0.4f;
	private float _moved = 0f;
	private float _delayTimer = 0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_delayTimer += Time.deltaTime;
		if (_delayTimer < delay) {
			return;
		}
		float distanceToMove = speed * Time.deltaTime;
		transform.position = new Vector3 (transform.position.x, transform.position.y + distanceToMove, transform.position.z);
		_moved += distanceToMove;
		// With the defaults, rising 0.2 at 0.4 per second takes about half a second after the
		// delay.
		if (_moved >= distance) {
			Destroy (gameObject);
		}
	}
}
