using UnityEngine;
using SimpleJSON;

public class MonsterStats : MonoBehaviour {

	public float basePower = 1f;
	public float powerStep = 2f;
	public float baseHP = 1f;
	public float hpStep = 2f;
	public float speed = 0.1f;
	public float range = 0.1f;
	public int baseGold = 1;
	public float goldStep = 1;
	public int difficulty = 1;

	[HideInInspector]
	public float current_hp = 1;

	[HideInInspector]
	public float max_hp = -1f;
	[HideInInspector]
	public float power = -1f;
	[HideInInspector]
	public int gold = -1;

	/// <summary>
	/// Level scaling: each block of five levels adds a growing step per level, e.g. level 7 adds
	/// hpStep*5 for the first block and hpStep*2*2 for the second. Set in Awake, at Instantiate, so that the
	/// stats that FromJson gives a scripted monster right after are not overwritten.
	/// </summary>
	void Awake () {
		max_hp = baseHP;
		power = basePower;
		gold = baseGold;
		int global_level = GameContext.currentLevel + 1;
		for (int i = 1; i <= global_level; i+= 5) {
			max_hp += hpStep * ((i / 5) + 1) * ((global_level >= i + 4) ? 5 : (global_level % 5));
			power += powerStep * ((i / 5) + 1) * ((global_level >= i + 4) ? 5 : (global_level % 5));
			// Gold grows once per started block of five, not per level.
			gold += (int)(goldStep * ((i / 5) + 1));
		}
		current_hp = max_hp;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FromJson(JSONNode stats) {
		if (stats["power"] != null) {
			power = stats["power"].AsFloat;
		}
		if (stats["max_hp"] != null) {
			max_hp = stats["max_hp"].AsFloat;
			current_hp = max_hp;
		}
		if (stats["speed"] != null) {
			speed = stats["speed"].AsFloat;
		}
		if (stats["range"] != null) {
			range = stats["range"].AsFloat;
		}
		if (stats["gold"] != null) {
			gold = stats["gold"].AsInt;
		}
	}
}
