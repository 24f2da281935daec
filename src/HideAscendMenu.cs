using UnityEngine;

public class HideAscendMenu : MonoBehaviour {
	public GameObject menu;
    public GameObject background;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Closes the menu and its background without firing resume, unlike HideMenu.
    /// </summary>
    void OnClick() {
        this.menu.SetActive(false);
        this.background.SetActive(false);
    }
}
