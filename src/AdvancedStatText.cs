/*
 * Shows one advanced hero stat in a label, putting the value with one decimal in place of "##" in
 * the label's initial text, which is kept so every refresh starts again from the placeholder.
 */
using UnityEngine;

public class AdvancedStatText : MonoBehaviour {
	public string stat;
	HeroAdvancedStats stats;
	string _text;

	// Use this for initialization
	void Start () {
		_text = GetComponent<UILabel> ().text;
		stats = FindObjectOfType<GameContext>().Hero.GetComponent<HeroAdvancedStats>();
		EventsManager.Register ("herostatsupdated", UpdateText);
		EventsManager.Trigger ("updateherostats");
	}

	void UpdateText() {
		GetComponent<UILabel> ().text = _text.Replace ("##", stats.GetAdvancedStats (stat).ToString ("F1"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
