/*
 * Shows the hero's current hp as a whole number on the HPAmount child label, refreshing once at
 * start and again on HeroHpUpdate or herostatsupdated events; the value is truncated, so 12.9 hp
 * shows as 12.
 */
using UnityEngine;

public class HeroHealthBarController : MonoBehaviour {
	GameObject _value;
    GameObject _hero;

	// Use this for initialization
	void Start () {
        _hero = GameObject.Find("Hero");
        _value = transform.Find("HPAmount").gameObject;

        EventsManager.Register("HeroHpUpdate", () => {
            UpdateHealthBar();
        });

        EventsManager.Register("herostatsupdated", () => {
            UpdateHealthBar();
        });

        UpdateHealthBar();
    }
	
	// Update is called once per frame
	void Update () {
    }
    
    void UpdateHealthBar() {
        int hp = (int)_hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats("current_hp");
        _value.GetComponent<UILabel>().text = hp.ToString();
    }
}
