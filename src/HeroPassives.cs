/*
 * Keeps the level of each passive upgrade, saved in PlayerPrefs under the passive's name, and
 * shows a UI row for passives that have levels. A passive's value is its level times a fixed step,
 * and the row text fills a template with that value and the step. Start loads levels and saved row
 * positions, then fires passivesInitialized. UpgradePassive raises a level, saves it, and calls
 * HeroAdvancedStats.UpdateAdvancedStats.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroPassives : MonoBehaviour {
    /// <summary>
    /// Load order for Start; every name here is keyed into the step, description and restriction
    /// tables, which GetPassiveValue and UpdatePassiveDiv index without a fallback.
    /// </summary>
    public static readonly List<string> PassivesList = new List<string>(new string[] {
        "regeneration",
        "attack_power",
        "health_point",
        "gold_drop",

        "crit_chance",
        "crit_damage",
        "soul_drop",
        "evasion",
        "life_leech",

        "power_percent",
        "life_percent",
        "reflect",

        "stun_duration",
        "tornado_duration",
        "superpower_duration",
        "invulnerability_duration"
    });

    public GameObject passiveTable;
    /// <summary>
    /// Candidate rows; GetPassiveDiv picks the one named after the passive plus "_passive".
    /// </summary>
    public GameObject[] passivesDiv;
    /// <summary>
    /// Level per passive, 0 when never bought, since PlayerPrefs.GetInt returns 0 for a missing
    /// key.
    /// </summary>
    public Dictionary<string, int> passives = new Dictionary<string, int>();
    Dictionary<string, GameObject> _passivesObj = new Dictionary<string, GameObject>();
    /// <summary>
    /// Value gained per level; GetPassiveValue multiplies it by the level.
    /// </summary>
    Dictionary<string, int> _passivesSteps = new Dictionary<string, int>();
    /// <summary>
    /// Templates where ## becomes the current value and @@ the per-level step.
    /// </summary>
    Dictionary<string, string> _passivesDesc = new Dictionary<string, string>();
    /// <summary>
    /// Numbers handed out only through GetPassivesRestriction; this class does not read them
    /// itself.
    /// </summary>
    Dictionary<string, int> _passivesRestriction = new Dictionary<string, int>();

    /// <summary>
    /// Highest saved row index so far; a newly bought passive saves the next one.
    /// </summary>
    private int _maxIndex = 0;

    // Use this for initialization
    void Start() {
        this._passivesSteps["regeneration"] = 10;
        this._passivesDesc["regeneration"] = "+##% Hp regeneration (+@@% next level)";
        this._passivesRestriction["regeneration"] = 0;

        this._passivesSteps["attack_power"] = 3;
        this._passivesDesc["attack_power"] = "+## Attack power (+@@ next level)";
        this._passivesRestriction["attack_power"] = 0;

        this._passivesSteps["health_point"] = 10;
        this._passivesDesc["health_point"] = "+## HP (+@@ next level)";
        this._passivesRestriction["health_point"] = 0;

        this._passivesSteps["gold_drop"] = 10;
        this._passivesDesc["gold_drop"] = "+##% gold drop (+@@% next level)";
        this._passivesRestriction["gold_drop"] = 3;

        this._passivesSteps["crit_chance"] = 1;
        this._passivesDesc["crit_chance"] = "+##% critical chance (+@@% next level)";
        this._passivesRestriction["crit_chance"] = 3;

        this._passivesSteps["crit_damage"] = 10;
        this._passivesDesc["crit_damage"] = "+##% critical damage (+@@% next level)";
        this._passivesRestriction["crit_damage"] = 3;

        this._passivesSteps["soul_drop"] = 1;
        this._passivesDesc["soul_drop"] = "+## flames drop (+@@ next level)";
        this._passivesRestriction["soul_drop"] = 3;

        this._passivesSteps["evasion"] = 1;
        this._passivesDesc["evasion"] = "+##% evasion (+@@% next level)";
        this._passivesRestriction["evasion"] = 3;

        this._passivesSteps["life_leech"] = 4;
        this._passivesDesc["life_leech"] = "+##% life leech (+@@% next level)";
        this._passivesRestriction["life_leech"] = 3;

        this._passivesSteps["power_percent"] = 5;
        this._passivesDesc["power_percent"] = "+##% power (+@@% next level)";
        this._passivesRestriction["power_percent"] = 0;

        this._passivesSteps["life_percent"] = 5;
        this._passivesDesc["life_percent"] = "+##% hp (+@@% next level)";
        this._passivesRestriction["life_percent"] = 0;

        this._passivesSteps["reflect"] = 6;
        this._passivesDesc["reflect"] = "+##% reflect (+@@% next level)";
        this._passivesRestriction["reflect"] = 3;

        this._passivesSteps["stun_duration"] = 30;
        this._passivesDesc["stun_duration"] = "+##% stun duration (+@@% next level)";
        this._passivesRestriction["stun_duration"] = 3;

        this._passivesSteps["tornado_duration"] = 10;
        this._passivesDesc["tornado_duration"] = "+##% tornado duration (+@@% next level)";
        this._passivesRestriction["tornado_duration"] = 1;

        this._passivesSteps["superpower_duration"] = 10;
        this._passivesDesc["superpower_duration"] = "+##% superpower duration (+@@% next level)";
        this._passivesRestriction["superpower_duration"] = 3;

        this._passivesSteps["invulnerability_duration"] = 10;
        this._passivesDesc["invulnerability_duration"] = "+##% invulnerability duration (+@@% next level)";
        this._passivesRestriction["invulnerability_duration"] = 5;

        // Level 0 hides the row. A passive with levels but no saved index is skipped, so its row
        // keeps its scene state and its label is not filled in.
        foreach (string passiveName in PassivesList) {
            this.passives[passiveName] = PlayerPrefs.GetInt(passiveName);
            this._passivesObj.Add(passiveName, GetPassiveDiv(passiveName + "_passive"));

            if (this.passives[passiveName] == 0) {
                this._passivesObj[passiveName].SetActive(false);
                continue;
            }

            if (!PlayerPrefs.HasKey(passiveName + "_index")) {
                continue;
            }

            int sibling_index = PlayerPrefs.GetInt(passiveName + "_index");
            this._passivesObj[passiveName].transform.SetSiblingIndex(sibling_index);
            this._passivesObj[passiveName].SetActive(true);
            // Saved indices 2 and 5 leave _maxIndex at 5, so the next purchase saves 6.
            this._maxIndex = sibling_index > this._maxIndex ? sibling_index : this._maxIndex;
            UpdatePassiveDiv(passiveName);
        }

        EventsManager.Trigger("passivesInitialized");
    }

    /// <summary>
    /// Linear search by GameObject name; returns null when no row matches.
    /// </summary>
    GameObject GetPassiveDiv(string name) {
        for (int i = 0; i < passivesDiv.Length; i++) {
            if (passivesDiv[i].name == name) {
                return passivesDiv[i];
            }
        }
        return null;
    }

    /// <summary>
    /// For example, life_leech at level 3 with step 4 gives 12.
    /// </summary>
    public int GetPassiveValue(string name) {
        return this.passives[name] * this._passivesSteps[name];
    }

    public Dictionary<string, int> GetPassivesRestriction() {
        return this._passivesRestriction;
    }

    void UpdatePassiveDiv(string name) {
        GameObject desc_object = _passivesObj[name].transform.Find("BarDiv/DescriptionLabel").gameObject;
        int value = GetPassiveValue(name);
        // With that value the template reads "+12% life leech (+4% next level)"; the table then
        // re-lays out its rows.
        desc_object.GetComponent<UILabel>().text = this._passivesDesc[name].Replace("##", value.ToString()).Replace("@@", this._passivesSteps[name].ToString());
        passiveTable.GetComponent<UITable>().Reposition();
    }

    public void UpgradePassive(string name) {
        print("UpgradePassive: " + name);
        // On the first level, the next index is saved for later loads, while the row is moved to
        // sibling position 1 in the current scene.
        if (this.passives[name] == 0) {
            this._maxIndex = this._maxIndex + 1;
            PlayerPrefs.SetInt(name + "_index", this._maxIndex);
            this._passivesObj[name].transform.SetSiblingIndex(1);
        }
        // The new level is stored before UpdateAdvancedStats is called.
        this.passives[name] += 1;
        this._passivesObj[name].SetActive(true);
        UpdatePassiveDiv(name);
        PlayerPrefs.SetInt(name, this.passives[name]);

        GetComponent<HeroAdvancedStats>().UpdateAdvancedStats();
    }

    // Update is called once per frame
    void Update () {
	}
}
