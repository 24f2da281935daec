using UnityEngine;

/// <summary>
/// Closing the menu by click resumes the game; on hero death it only hides.
/// </summary>
public class HideMenu : MonoBehaviour {
	public GameObject target;
    public GameObject menuBackground;

    // Use this for initialization
    void Start () {
        EventsManager.Register("HeroDied", () => {
            target.SetActive(false);
            menuBackground.SetActive(false);
        });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnClick() {
        this.target.SetActive(false);
        this.menuBackground.SetActive(false);
        EventsManager.Trigger("resume");
    }
}
