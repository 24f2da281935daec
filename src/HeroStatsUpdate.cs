using UnityEngine;

/// <summary>
/// Label showing one hero attribute, refreshed on herostatsupdated.
/// </summary>
public class HeroStatsUpdate : MonoBehaviour {
	public HeroStats.Stats stat;
    GameObject _hero;

	// Use this for initialization
	void Start () {
        // The hero held by the GameContext: a search by name misses it while it is off after a death.
        _hero = FindObjectOfType<GameContext>().Hero;

        EventsManager.Register("herostatsupdated", () => {
            UpdateStats();
        });

        UpdateStats();
    }

    void UpdateStats() {
        GetComponent<UILabel>().text = _hero.GetComponent<HeroStats>().GetStat(stat).ToString();
    }

    // Update is called once per frame
    void Update () {
	}
}
