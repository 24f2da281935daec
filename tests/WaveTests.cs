/*
 * Play-through tests of waves: procedural and scripted spawning, the end and death panels, the
 * zone chosen by level, the boss bar, the wave banner, floating damage texts and background
 * decorations. Ended is the wait condition for both outcomes of a wave, and the tests then check
 * which panel showed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : Play {
	bool Ended () {
		return Shown ("EndPanel") || Shown ("DeathPanel");
	}

	[Fact]
	public void AProceduralWaveSpawnsGroupsAndABossAndRewardsSoulOnlyWhenItBeatsTheBest () {
		// Start returns a dump that contains the spawn interval: 2.5 s at level 0, and 1.75 s at
		// level 10 below.
		Assert.Contains ("spawnInterval: 2.5\n", Start ());
		Assert.Equal ("WAVE 1", Text ("WaveText"));
		// Two 2.5 s intervals have passed by 5.5 s, so at least two monsters are in the container.
		Do ("wait 5.5");
		Assert.True (GameObject.Find ("Monsters_container").transform.childCount >= 2);
		Assert.True (Fight (() => GameObject.Find ("Ogre") != null));
		Assert.True (Fight (Ended));
		Assert.True (Shown ("EndPanel"));
		// The first clear beats the best level and pays 1 soul, and leftover gold coins are
		// removed.
		Assert.Equal ("YOU EARNED 1", Text ("SoulReward"));
		Assert.Equal (1, GameContext.soul);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("goldCoin"));
		Do ("wait 1", "click replay_button", "wait 1");
		Assert.Equal (0, GameContext.currentLevel);
		Assert.True (Fight (Ended));
		// Replaying level 0 does not beat the best, so no soul reward shows and soul stays at 1.
		Assert.False (Shown ("SoulReward"));
		Assert.Equal (1, GameContext.soul);
		Assert.Contains ("spawnInterval: 1.75\n", Start (Saved + "game.currentLevel int 10"));
	}

	[Fact]
	public void AScriptedWavePlaysInfosJsonAtItsTimesAndSidesAndEndsOnce () {
		Start (Saved + "game.currentLevel int 5;player.strength int 20;player.vitality int 20");
		Assert.Equal ("WAVE 6", Text ("WaveText"));
		Do ("wait 0.9");
		// The scripted wave spawns nothing before 0.9 s; by 1.1 s there is one monster on each
		// side, each with 30 hp and 9 power.
		Assert.Empty (Monsters);
		Do ("wait 0.2");
		Assert.Equal (new [] { -1, 1 }, Monsters.Select (m => System.Math.Sign (m.transform.position.x)).OrderBy (x => x));
		Assert.All (Monsters, m => Assert.Equal (30f, m.current_hp));
		Assert.All (Monsters, m => Assert.Equal (9f, m.power));
		Assert.True (Fight (Ended));
		Assert.True (Shown ("EndPanel"));
		// The end panel does not block opening the menu.
		Do ("click menu_button", "wait 0.5");
		Assert.True (Shown ("Menu"));
	}

	[Fact]
	public void TheZoneFollowsTheLevelByFives () {
		foreach (int level in new [] { 4, 5, 10 }) {
			Start (Saved + "game.currentLevel int " + level);
			// A zone lasts five levels and zones alternate: levels 4 and 10 give 0 and 2, a forest
			// with random spawns, while level 5 gives 1, a graveyard with scripted spawns.
			bool forest = level / 5 % 2 == 0;
			Assert.Equal (forest, Shown ("forest_background") && Shown ("MobSpawner"));
			Assert.Equal (!forest, Shown ("graveyard_background") && Shown ("ScriptedSpawner"));
		}
	}

	[Fact]
	public void TheEndOfAWaveShowsItsPanelThenTheNextButtonLoadsTheNextLevel () {
		Start ();
		Assert.False (Shown ("EndPanel"));
		Assert.True (Fight (Ended));
		// Both buttons stay disabled for the first second after the end panel opens.
		Assert.Contains ("next_button is disabled", Do ("click next_button"));
		string screen = Do ("show");
		Assert.Contains ("label SoulReward: YOU EARNED 1", screen);
		Assert.Contains ("button replay_button: disabled", screen);
		Do ("wait 1");
		Assert.DoesNotContain ("disabled", Do ("show"));
		// The next level's banner appears between 0.4 and 0.6 s after the click, and the level is
		// saved as 1.
		Assert.DoesNotContain ("WAVE 2", Do ("click next_button", "wait 0.4"));
		Assert.Contains ("wave: WAVE 2", Do ("wait 0.2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("game.currentLevel"));
		Assert.False (Shown ("EndPanel"));
	}

	[Fact]
	public void TheHeroStandingStillDiesBackToAMultipleOfFiveAndRestarts () {
		Start ();
		Assert.True (WaitFor (Ended, 60f));
		Assert.True (Shown ("DeathPanel"));
		// The hero dies with an arrow in flight: the arrow goes with the monsters.
		Start (Saved + "game.currentLevel int 9;game.gold int 10");
		Assert.True (WaitFor (Ended, 60f));
		Assert.True (Shown ("DeathPanel"));
		// Dying on level 9 sends the save back to level 5, the multiple of five below it.
		Assert.Equal (5, PlayerPrefs.GetInt ("game.currentLevel"));
		// The panels first opened after the death still find the hero, now off.
		Do ("click menu_button", "click stats_button", "click add_strength");
		// One strength point bought with the seeded gold is shown and saved as 2.
		Assert.Equal ("2", Text ("strength_value"));
		Assert.Equal (2, PlayerPrefs.GetInt ("player.strength"));
		Do ("click passives_button");
		Assert.Equal ("5", Text ("AddPassiveButton/SoulAmount"));
		Do ("click menu_button");
		Do ("wait 0.1");
		// 0.1 s after leaving the menu, the hero, the spawner and the monsters are all gone, and
		// the death panel remains.
		Assert.False (Shown ("Hero") || Shown ("Spawner") || Shown ("Monsters_container"));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("monster"));
		Assert.Contains ("label death_text: YOU DIED", Do ("show"));
		Do ("click restart_button", "wait 0.6");
		// Restarting replays from level 5, so the banner reads WAVE 6.
		Assert.True (Shown ("Hero"));
		Assert.Equal ("WAVE 6", Text ("WaveText"));
	}

	[Fact]
	public void TheBossBarShowsTheBossFollowsItsHpAndHidesWhenItIsGone () {
		Start ();
		Assert.False (Shown ("BossHealthBar/name"));
		Assert.True (Fight (() => Shown ("BossHealthBar/name")));
		Assert.Equal ("Ogre", Text ("BossHealthBar/name"));
		// The Ogre starts at 40 hp.
		Assert.Equal ("40", Text ("bar/hp"));
		Assert.True (Fight (() => Text ("bar/hp") != "40"));
		Do ("wait 0.4");
		MonsterStats ogre = GameObject.Find ("Ogre").GetComponent<MonsterStats> ();
		// The ogre has walked to near the center before its hp and bar width are checked; the
		// bar's x scale is hp / 40, so 20 hp gives 0.5.
		Assert.True (Mathf.Abs (ogre.transform.position.x) < 0.3f);
		Assert.Equal (ogre.current_hp.ToString (), Text ("bar/hp"));
		Assert.Equal (ogre.current_hp / 40f, GameObject.Find ("bar").transform.localScale.x, 3);
		Assert.True (Fight (Ended));
		Assert.False (Shown ("BossHealthBar/name") || Shown ("BossHealthBar/bar"));
	}

	[Fact]
	public void HitsFloatTheirDamageAndTheWaveBannerSlidesInAndOut () {
		Start ();
		Transform banner = GameObject.Find ("WaveText").transform;
		Do ("wait 0.5");
		// The banner slides in from the left, rests at x 0 by 1.1 s, then leaves to x 3000 by 3.1
		// s, after which it is hidden.
		Assert.InRange (banner.localPosition.x, -2999f, -1f);
		Do ("wait 0.6");
		Assert.Equal (0f, banner.localPosition.x);
		Assert.Contains ("label WaveText: WAVE 1", Do ("show"));
		Do ("wait 2");
		Assert.Equal (3000f, banner.localPosition.x);
		Assert.DoesNotContain ("WaveText", Do ("show"));
		GameObject text = null;
		Assert.True (Fight (() => (text = GameObject.Find ("damage_text(Clone)") ?? GameObject.Find ("critical_text(Clone)")) != null));
		float y = text.transform.position.y;
		Do ("wait 0.2");
		// A damage text rises and is destroyed within 0.6 s of being found.
		Assert.True (text.transform.position.y > y);
		Do ("wait 0.4");
		Assert.True (text == null);
	}

	[Fact]
	public void DecorationsMoveBounceAndGoOutOfViewOrAtTheirLimit () {
		Start ();
		GameObject cloud = GameObject.Find ("Cloud"), bird = GameObject.Find ("Bird"), pebble = GameObject.Find ("Pebble");
		// The pebble falls below 0.1, then bounces back above 0.2.
		Assert.True (WaitFor (() => pebble.transform.position.y < 0.1f, 2f));
		Assert.True (WaitFor (() => pebble.transform.position.y > 0.2f, 2f));
		Do ("wait 4.5");
		// The cloud and the bird still exist after about 4.5 s and are destroyed 0.6 s later.
		Assert.True (cloud != null && bird != null);
		Do ("wait 0.6");
		Assert.True (cloud == null && bird == null);
	}
}
