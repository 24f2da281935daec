/*
 * Plays the built game through the Play helpers and checks combat from the player's side: which
 * saved values a new game keeps or resets, the Hero's miss, hit, knockback and stun timings,
 * monster stats and damage by level, the archer's arrows, and coin pickup. Each test starts a game
 * with Start, optionally passing saved values as semicolon-separated key, type and value entries.
 * It then advances time with Do, WaitFor or Fight and reads the scene, GameContext or the text
 * that show returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Play {
	[Fact]
	public void ANewGameMakesASaveThatTheNextStartContinues () {
		// The save carries a newGame marker. Soul survives, strength drops back to 1 and the
		// tornado cooldown key is removed, while gold shows 58, which is 8 above the saved
		// ascendGold of 50.
		Assert.Contains ("newGame", Start ("game.soul int 7;game.ascendGold int 50;player.strength int 9;hero.tornadocooldown float 12"));
		string screen = Do ("show");
		Assert.Contains ("GoldLabel: 58", screen);
		Assert.Contains ("SoulLabel: 7", screen);
		Assert.Equal (1, PlayerPrefs.GetInt ("player.strength"));
		Assert.False (PlayerPrefs.HasKey ("hero.tornadocooldown"));
		// The test fights for up to 30 s until gold rises above 58, so the restart has earned gold
		// to keep.
		Assert.True (Fight (() => GameContext.gold > 58, 30f));
		int gold = GameContext.gold;
		// The second start finds the save left by the first, reports no newGame and shows the same
		// gold.
		Assert.DoesNotContain ("newGame", Restart ());
		Assert.Contains ("GoldLabel: " + gold, Do ("show"));
	}

	[Fact]
	public void TheHeroTurnsAndMissesThenHitsKnocksBackAndStunsAndQueuesALatePress () {
		// A left press turns the Hero to face left, seen as a negative x scale, and with no mob in
		// reach it plays Miss.
		Start ();
		Do ("click attack_left_button");
		Assert.DoesNotContain ("TAP", Do ("show"));
		Assert.True (Hero<Transform> ().localScale.x < 0);
		Assert.Equal ("Miss", Hero<Animator> ().currentClip);
		Do ("wait 0.3", "click right_side");
		Assert.Equal ("Miss", Hero<Animator> ().currentClip);
		MonsterStats mob = null;
		// The test waits for a mob within 0.21 of the Hero's x of 0, then presses on that mob's
		// side.
		WaitFor (() => (mob = Monsters.FirstOrDefault (m => Mathf.Abs (m.transform.position.x) < 0.21f)) != null);
		string side = mob.transform.position.x < 0 ? "left_side" : "right_side";
		Do ("wait 0.5", "click " + side, "wait 0.2");
		Assert.Equal ("Attack1", Hero<Animator> ().currentClip);
		Assert.True (mob.current_hp < mob.max_hp);
		// A second press 0.1 s later misses, because the hit knocked the mob back to 0.4 from the
		// Hero. The mob stays there through another 0.8 s and has moved in again 0.5 s after that.
		Do ("click " + side, "wait 0.1");
		Assert.Equal ("Miss", Hero<Animator> ().currentClip);
		Assert.Equal (0.4f, Mathf.Abs (mob.transform.position.x), 3);
		Do ("wait 0.8");
		Assert.Equal (0.4f, Mathf.Abs (mob.transform.position.x), 3);
		Do ("wait 0.5");
		Assert.True (Mathf.Abs (mob.transform.position.x) < 0.4f);
	}

	[Fact]
	public void MonstersScaleWithTheLevelWalkInAttackAndDieIntoCoins () {
		Start (Saved + "game.currentLevel int 2");
		Do ("wait 1");
		// At saved level 2, the one mob is a Ghoul. Its first hit takes the Hero from 100 to 85,
		// shows a hero_damage_text of 15, and once killed it leaves two goldCoin objects.
		MonsterStats ghoul = Monsters.Single ();
		Assert.Equal ("Ghoul(Clone)", ghoul.name);
		Assert.Equal (12f, ghoul.max_hp);
		Assert.Equal (15f, ghoul.power);
		Assert.True (WaitFor (() => HeroHp < 100f));
		Assert.Equal (85f, HeroHp);
		string screen = Do ("show");
		Assert.Contains ("sprite Hero (0.00, 0.20) red", screen);
		Assert.Contains ("label hero_damage_text(Clone): 15", screen);
		Assert.True (Fight (() => ghoul == null, 8f));
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("goldCoin").Length);
		// Killed while stunned, the archer still dies into its coins.
		Start (Saved + "game.currentLevel int 3;player.strength int 6");
		GameObject archer = null;
		WaitFor (() => (archer = GameObject.Find ("SkeletonArcher(Clone)")) != null);
		string side = archer.transform.position.x < 0 ? "click left_side" : "click right_side";
		// With strength 6, two presses 0.87 s apart on the archer's side kill it, and its coins
		// hold 3 gold.
		Do (side, "wait 0.87", side);
		Assert.True (WaitFor (() => archer == null, 3f));
		Assert.Equal (3, Coins ());
	}

	[Fact]
	public void TheArcherHoldsItsPlaceAndItsArrowsHurtTheHeroOrAreCutDown () {
		Start (Saved + "game.currentLevel int 3");
		Assert.True (WaitFor (() => HeroHp < 100f));
		// 88 is 100 minus the archer's power of 12 at level 3.
		Assert.Equal (88f, HeroHp);
		GameObject archer = GameObject.Find ("SkeletonArcher(Clone)");
		Assert.Equal (0.42f, Mathf.Abs (archer.transform.position.x), 3);
		GameObject arrow = null;
		// The arrow is caught once it is within 0.29 of the Hero, flying at y 0.2, the mobs'
		// height.
		Assert.True (WaitFor (() => (arrow = GameObject.Find ("Arrow(Clone)")) != null && Mathf.Abs (arrow.transform.position.x) < 0.29f));
		Assert.Equal (0.2f, arrow.transform.position.y, 3);
		string side = archer.transform.position.x < 0 ? "click left_side" : "click right_side";
		// A press toward the archer removes the arrow before it lands, so the Hero's HP stays at
		// 88.
		Do (side, "wait 0.2");
		Assert.True (arrow == null);
		Assert.Equal (88f, HeroHp);
		// Hit again on its knock point, it is stunned again, then walks back and shoots.
		Do (side, "wait 0.3");
		Assert.True (WaitFor (() => archer.GetComponent<Animator> ().currentClip == "Attack", 3f));
		Assert.Equal (0.42f, Mathf.Abs (archer.transform.position.x), 3);
	}

	[Fact]
	public void CoinsFallAndAreTakenAfterThreeSecondsOrByAClickWithTheCoinsNearIt () {
		Start ();
		Assert.True (Fight (() => GameObject.Find ("GoldCoin(Clone)") != null));
		GameObject coin = GameObject.Find ("GoldCoin(Clone)");
		int dropped = Coins ();
		// Over 0.3 s the coin's y drops, showing that coins fall after they appear.
		float top = coin.transform.position.y;
		Do ("wait 0.3");
		Assert.True (coin.transform.position.y < top);
		// Clicking one coin gathers the whole drop, so gold becomes 8 plus all the coins' gold.
		Do ("click GoldCoin(Clone)");
		Assert.Equal (8 + dropped, GameContext.gold);
		Assert.Contains ("GoldLabel: " + (8 + dropped), Do ("show"));
		dropped = Drop ();
		int gold = GameContext.gold;
		int frames = 0;
		// The loop counts frames until the coins are taken on their own, capped at 120; the count
		// times the frame time must round to 3.0 s.
		while (GameContext.gold == gold && frames < 120) {
			Player.Frame ();
			frames++;
		}
		Assert.Equal (3f, frames * Player.frameTime, 1);
		Assert.Equal (gold + dropped, GameContext.gold);
		// A click in the frame that the coins' own timer ends counts them once.
		dropped = Drop ();
		gold = GameContext.gold;
		// Running one frame fewer than the count measured above leaves the click for the frame in
		// which the timer would end.
		for (int i = 1; i < frames; i++) {
			Player.Frame ();
		}
		Do ("click GoldCoin(Clone)");
		Assert.Equal (gold + dropped, GameContext.gold);
	}

	// Fights until a monster dies, then waits for the frame of its coins; returns their gold.
	int Drop () {
		Assert.True (Fight (() => Monsters.Any (m => m.current_hp <= 0)));
		Assert.True (WaitFor (() => GameObject.Find ("GoldCoin(Clone)") != null, 1f));
		return Coins ();
	}

	/// <summary>
	/// Only active objects are found, so the coin template under the inactive Prefabs object is
	/// never counted.
	/// </summary>
	static int Coins () {
		return GameObject.FindGameObjectsWithTag ("goldCoin").Sum (c => c.GetComponent<CoinController> ().gold);
	}
}
