using UnityEngine;

public class DestroyWhenInvisible : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Fires once the object leaves every camera, including scene view cameras in the editor.
	/// </summary>
	void OnBecameInvisible() {
		Destroy(gameObject);
	}
}
