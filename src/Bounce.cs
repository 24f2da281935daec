using UnityEngine;

/// <summary>
/// Moves by velocity per frame, so speed depends on frame rate; touching a differently tagged
/// collider sets the velocity to bounceVector.
/// </summary>
public class Bounce : MonoBehaviour {
	
	public Vector3 bounceVector;
	public float gravityCoef;
	private Vector3 _velocity;
	
	// Use this for initialization
	void Start () {
		_velocity = new Vector3(0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
		_velocity.y -= gravityCoef;
		transform.position += _velocity;
	}
	
	void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.tag != gameObject.tag) {
			_velocity = bounceVector;
		}
	}
}
