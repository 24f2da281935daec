/*
 * Play-through tests of combat rules: critical hits, evasion and reflection, monster growth with
 * the level, and how percent passives raise the hero's derived stats. Floating texts are captured
 * by registering on the same EventsManager event that the game triggers to spawn them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : Play {
	[Fact]
	public void CriticalHitsEvasionAndReflectionFollowTheHeroStats () {
		Start (Saved + "player.dexterity int 1001;player.luck int 1001;reflect int 5;reflect_index int 1");
		List<string> texts = new List<string> ();
		// Records each floating text's prefab name and its content.
		EventsManager.Register<string, Vector3, string> ("spawn_text", (name, position, text) => texts.Add (name + " " + text));
		Assert.True (WaitFor (() => texts.Contains ("evade_text EVADE") && texts.Contains ("damage_text 1")));
		Assert.True (Fight (() => texts.Contains ("critical_text 16")));
		string[] allowed = { "critical_text 16", "damage_text 5", "damage_text 1", "evade_text EVADE", "hero_damage_text 5" };
		// Apart from gold texts, every spawned text must be one of these, so a critical hit always
		// shows 16.
		Assert.All (texts.Where (t => !t.StartsWith ("gold")), t => Assert.Contains (t, allowed));
	}

	[Fact]
	public void MonsterStatsGrowByBlocksOfFiveLevels () {
		Start (Saved + "game.currentLevel int 12");
		Do ("wait 0.5");
		MonsterStats ghoul = Monsters.Single ();
		// At level 12 the only monster is a ghoul with 54 hp, 78 power and 7 gold.
		Assert.Equal (new [] { 54f, 78f, 7f }, new [] { ghoul.max_hp, ghoul.power, ghoul.gold });
	}

	[Fact]
	public void PercentPassivesRaiseTheStatsTheyName () {
		Start (Saved + "player.vitality int 3;attack_power int 1;power_percent int 2;life_percent int 2;regeneration int 1;stun_duration int 1;tornado_duration int 1");
		HeroAdvancedStats stats = Hero<HeroAdvancedStats> ();
		// 8.8 matches the base 5 power plus 3 from attack power, raised by 10% for power_percent
		// level 2: (5 + 3) × 1.1.
		Assert.Equal (8.8f, stats.GetAdvancedStats ("power"), 3);
		Assert.Equal (121f, stats.GetAdvancedStats ("max_hp"), 3);
		Assert.Equal (1.1f, stats.GetAdvancedStats ("regen"), 3);
		Assert.Equal (1.3f, stats.GetAdvancedStats ("stun_time"), 3);
		Assert.Equal (2.2f, stats.GetAdvancedStats ("tornado_duration"), 3);
	}
}
