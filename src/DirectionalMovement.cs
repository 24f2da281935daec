using UnityEngine;

public class DirectionalMovement : MonoBehaviour {
	
	public Vector3 direction;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Per frame step, so speed depends on frame rate.
		gameObject.transform.position += direction;
	}
}
