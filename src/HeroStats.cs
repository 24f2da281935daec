/*
 * Holds the hero's five base attributes and saves them in PlayerPrefs under player.* keys. Start
 * loads them, with a missing key reading as 0. When GameContext.newGame is set, it resets all five
 * to 1 and saves, then fires updateherostats. AddStat raises one attribute by 1, saves, and fires
 * the same event; GetStat reads one back by enum.
 */
using UnityEngine;

public class HeroStats : MonoBehaviour {
    public int strength = 1;
    public int dexterity = 1;
    public int intelligence = 1;
    public int vitality = 1;
    public int luck = 1;

    [HideInInspector]
    public float current_hp = 1;

    /// <summary>
    /// GetStat returns 0 for any value outside these five.
    /// </summary>
    public enum Stats { STRENGTH, DEXTERITY, INTELLIGENCE, VITALITY, LUCK }

    // Use this for initialization
    void Start () {
        this.strength = PlayerPrefs.GetInt("player.strength");
        this.dexterity = PlayerPrefs.GetInt("player.dexterity");
        this.intelligence = PlayerPrefs.GetInt("player.intelligence");
        this.vitality = PlayerPrefs.GetInt("player.vitality");
        this.luck = PlayerPrefs.GetInt("player.luck");


        // The reset runs after loading, so a new game overwrites the saved values with 1.
        if (GameContext.newGame) {
            strength = 1;
            dexterity = 1;
            intelligence = 1;
            vitality = 1;
            luck = 1;

            SaveStats();
        }

        EventsManager.Trigger("updateherostats");
    }

    void SaveStats() {
        PlayerPrefs.SetInt("player.strength", this.strength);
        PlayerPrefs.SetInt("player.dexterity", this.dexterity);
        PlayerPrefs.SetInt("player.intelligence", this.intelligence);
        PlayerPrefs.SetInt("player.vitality", this.vitality);
        PlayerPrefs.SetInt("player.luck", this.luck);
    }

    public void AddStrength() {
        this.strength += 1;
        SaveStats();
    }

    public void AddDexterity() {
        this.dexterity += 1;
        SaveStats();
    }

    public void AddVitality() {
        this.vitality += 1;
        SaveStats();
    }

    public void AddIntelligence() {
        this.intelligence += 1;
        SaveStats();
    }

    public void AddLuck() {
        this.luck += 1;
        SaveStats();
    }

    /// <summary>
    /// The updateherostats event fires only through AddStat, not through the single-attribute Add
    /// methods.
    /// </summary>
    public void AddStat(Stats stat) {
        if (stat == Stats.STRENGTH) {
            AddStrength();
        } else if (stat == Stats.DEXTERITY) {
            AddDexterity();
        } else if (stat == Stats.VITALITY) {
            AddVitality();
        } else if (stat == Stats.INTELLIGENCE) {
            AddIntelligence();
        } else if (stat == Stats.LUCK) {
            AddLuck();
        }
        SaveStats();

        EventsManager.Trigger("updateherostats");
    }

    public int GetStat(Stats stat) {
        if (stat == Stats.STRENGTH) {
            return this.strength;
        } else if (stat == Stats.DEXTERITY) {
            return this.dexterity;
        } else if (stat == Stats.VITALITY) {
            return this.vitality;
        } else if (stat == Stats.INTELLIGENCE) {
            return this.intelligence;
        } else if (stat == Stats.LUCK) {
            return this.luck;
        }
        return 0;
    }
}
