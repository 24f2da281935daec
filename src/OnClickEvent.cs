using UnityEngine;

/// <summary>
/// Forwards an NGUI click as a named event with no arguments.
/// </summary>
public class OnClickEvent : MonoBehaviour {
	public string eventName;

	private void Start () {
	}

	private void OnClick(){
		EventsManager.Trigger(eventName);
	}
	
	// Update is called once per frame
	private void Update () {
	}
}
