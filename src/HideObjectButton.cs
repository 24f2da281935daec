using UnityEngine;

public class HideObjectButton : MonoBehaviour {
	public GameObject[] targets;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Every entry in targets must be assigned, or the loop fails partway.
    /// </summary>
    void OnClick() {
        foreach (GameObject obj in this.targets) {
            obj.SetActive(false);
        }
    }
}
