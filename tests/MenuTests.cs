/*
 * Play-through tests for the pause menu, the stat and passive shops, the skills, the hero HP
 * label, ascension, the review button and the refund of the removed range passive. Each test
 * starts from a string of saved key, type and value entries. It drives the level with text
 * commands through Do. It then checks the screen dump, named objects, or the persisted GameContext
 * and PlayerPrefs values, so a purchase that changes the UI without being saved fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void StatsAreBoughtWithGoldAndTheirButtonsAreOffWhenGoldIsShort () {
		// Strength 10 costs 15 gold here and shows 14.0 power; each strength point adds one power,
		// as the 15.0 at strength 11 shows.
		Start (Saved + "game.gold int 25;player.strength int 10");
		string screen = Do ("click menu_button", "click stats_button", "show");
		Assert.Contains ("label strength_value: 10", screen);
		Assert.Contains ("label strength_cost: 15", screen);
		Assert.Contains ("label luck_cost: 10", screen);
		Assert.Contains ("label power_text: Power: 14.0", screen);
		// Buying strength spends 15 of the 25 gold and leaves 10, which is less than the next
		// strength price, so that button turns off.
		screen = Do ("click add_strength", "show");
		Assert.Contains ("label GoldLabel: 10", screen);
		Assert.Contains ("label strength_value: 11", screen);
		Assert.Contains ("label power_text: Power: 15.0", screen);
		Assert.Contains ("button add_strength: disabled", screen);
		// Luck still costs 10, which the remaining 10 gold covers, so no disabled line appears for
		// it.
		Assert.DoesNotContain ("button add_luck", screen);
		// The first click buys luck and drops gold to 0; the second is refused, leaving luck saved
		// as 2.
		Assert.Contains ("add_luck is disabled", Do ("click add_luck", "click add_luck"));
		Assert.Equal (0, GameContext.gold);
		Assert.Equal (2, PlayerPrefs.GetInt ("player.luck"));
	}

	[Fact]
	public void ANewPassiveIsARandomUnownedOneWithinItsUnlockRule () {
		Start (Saved + "game.soul int 12");
		Do ("click menu_button", "click passives_button");
		// The first new passive costs 5 soul, and no description shows while none is owned.
		Assert.Equal ("5", Text ("AddPassiveButton/SoulAmount"));
		Assert.DoesNotContain ("DescriptionLabel", Do ("show"));
		Do ("click AddPassiveButton");
		// Exactly one passive key is set to 1, and it must be one of the five that the unlock rule
		// allows at the start.
		string owned = HeroPassives.PassivesList.Single (p => PlayerPrefs.GetInt (p) == 1);
		Assert.Contains (owned, new [] { "regeneration", "attack_power", "health_point", "power_percent", "life_percent" });
		Assert.True (Shown (owned + "_passive/BarDiv/DescriptionLabel"));
		Assert.Equal (7, GameContext.soul);
		// 12 - 5 leaves 7 soul, and the next new passive now costs 7.
		Assert.Equal ("7", Text ("AddPassiveButton/SoulAmount"));
		// The second purchase spends all 7, after which 0 soul cannot pay the following price.
		Assert.Contains ("button AddPassiveButton: disabled", Do ("click AddPassiveButton", "show"));
		Assert.Equal (0, GameContext.soul);
		Assert.Equal (2, HeroPassives.PassivesList.Count (p => PlayerPrefs.GetInt (p) == 1));
	}

	[Fact]
	public void AnOwnedPassiveIsUpgradedForSoulAtARisingPrice () {
		Start (Saved + "game.soul int 20;attack_power int 1;attack_power_index int 1");
		Do ("click menu_button", "click passives_button");
		// Level 1 of attack power gives +3, each level adds 3 more, and the next upgrade costs 10.
		Assert.Equal ("+3 Attack power (+3 next level)", Text ("attack_power_passive/BarDiv/DescriptionLabel"));
		Assert.Equal ("10", Text ("attack_power_passive/upgrade/cost"));
		Do ("click attack_power_passive/upgrade");
		Assert.Equal ("+6 Attack power (+3 next level)", Text ("attack_power_passive/BarDiv/DescriptionLabel"));
		Assert.Equal ("14", Text ("attack_power_passive/upgrade/cost"));
		// 20 - 10 leaves 10 soul, and hero power is the base 5 plus 6 from two levels, giving 11.
		Assert.Equal (10, GameContext.soul);
		Assert.Equal (11f, Hero<HeroAdvancedStats> ().GetAdvancedStats ("power"));
		// 10 soul is below the new price of 14.
		Assert.Contains ("upgrade is disabled", Do ("click attack_power_passive/upgrade"));
	}

	[Fact]
	public void SkillsUnlockWithIntelligenceStrikeEmpowerOrShieldAndKeepTheirCooldown () {
		Start (Saved + "game.currentLevel int 5;player.intelligence int 9;game.gold int 10");
		// Invulnerability is locked at 9 intelligence; one bought point reaches the 10 needed and
		// hides the lock text.
		Assert.Contains ("label invulnerability_text: 10 Int to unlock", Do ("click invulnerability_button", "show"));
		Do ("click menu_button", "click stats_button", "click add_intelligence", "click resume_button");
		Assert.False (Shown ("invulnerability_text"));
		Assert.True (WaitFor (() => HeroHp < 100f));
		float hp = HeroHp;
		// While invulnerability lasts, 1.5 s of monster hits do not lower the hero HP.
		Do ("click invulnerability_button", "wait 1.5");
		Assert.Equal (hp, HeroHp);
		Do ("click tornado_button", "wait 0.3");
		Assert.All (Monsters.Where (m => m.name == "Skeleton(Clone)"), m => Assert.True (m.current_hp < m.max_hp));
		// Superpower doubles power from 5 to 10 and shows its aura; both end within 4 s.
		Do ("click superpower_button");
		Assert.True (Shown ("SuperpowerAura"));
		Assert.Equal (10f, Hero<HeroAdvancedStats> ().GetAdvancedStats ("power"));
		Do ("wait 4");
		Assert.Equal (5f, Hero<HeroAdvancedStats> ().GetAdvancedStats ("power"));
		Assert.False (Shown ("SuperpowerAura"));
		// The tornado cooldown survives the restart, still reading 25, and its label clears after
		// 26 s.
		Restart ();
		Assert.Equal ("25", Text ("tornado_text"));
		Do ("wait 26");
		Assert.False (Shown ("tornado_text"));
	}

	[Fact]
	public void TheHeroHpLabelFollowsDamageLifeLeechAndRegeneration () {
		Start (Saved + "player.vitality int 5;life_leech int 5;life_leech_index int 1");
		// Vitality 5 gives 120 max HP, and the first monster hit takes 5 of it.
		Assert.Equal ("120", Text ("HPAmount"));
		Assert.True (WaitFor (() => HeroHp < 120f));
		Assert.Equal ("115", Text ("HPAmount"));
		// Clicking the side where the first monster stands attacks it; life leech heals 1 HP, and
		// HP keeps rising to 118 by 0.3 s later.
		Do (Monsters [0].transform.position.x < 0 ? "click left_side" : "click right_side", "wait 0.2");
		Assert.Equal ("116", Text ("HPAmount"));
		Do ("wait 0.3");
		Assert.Equal ("118", Text ("HPAmount"));
	}

	[Fact]
	public void ThePauseMenuStopsTimeAndOpensAndClosesItsPanels () {
		Start ();
		Do ("wait 1", "click menu_button");
		Assert.True (Shown ("Menu"));
		Vector3 mob = Monsters [0].transform.position;
		Do ("wait 1", "click stats_button");
		// The open menu freezes time, so the monster does not move during the second wait.
		Assert.Equal (mob, Monsters [0].transform.position);
		Assert.True (Shown ("StatsPanel"));
		Do ("click stats_close");
		Assert.False (Shown ("StatsPanel"));
		// Pressing the menu button while the passives panel is open closes both panels and lets
		// time run again.
		Do ("click passives_button", "click menu_button");
		Assert.False (Shown ("Menu") || Shown ("PassivesPanel"));
		Do ("wait 0.5");
		Assert.NotEqual (mob, Monsters [0].transform.position);
		Do ("click menu_button", "click resume_button");
		Assert.False (Shown ("Menu") || Shown ("MenuBackground"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void AscendingGivesTheRewardsOfTheBestLevelToANewGame () {
		Start ();
		Do ("click menu_button", "click ascend_button");
		// With no progress the ascend reward is 0 gold.
		Assert.Equal ("0", Text ("ascend_gold"));
		Start (Saved + "game.maxLevel int 5;game.gold int 100;game.soul int 3;player.strength int 9;game.currentLevel int 6");
		// The wait lets the ascend panel slide until it rests at y 0.
		Do ("click menu_button", "click ascend_button", "wait 0.5");
		Assert.Equal ("60", Text ("ascend_gold"));
		Assert.Equal ("6", Text ("ascend_soul"));
		Assert.Equal (0f, GameObject.Find ("AscendPanel").transform.localPosition.y);
		Do ("click ascend_close");
		Assert.False (Shown ("AscendPanel"));
		Do ("click ascend_button", "click AscendButton", "wait 0.6");
		// Soul gets the 6 shown on the panel added to the 3 held, so 3 + 6 = 9; level, strength
		// and best level go back to their starting values, and monsters move again.
		Assert.Equal (68, GameContext.gold);
		Assert.Equal (9, GameContext.soul);
		Assert.Equal (0, GameContext.currentLevel);
		Assert.Equal (1, PlayerPrefs.GetInt ("player.strength"));
		Assert.Equal (-1, PlayerPrefs.GetInt ("game.maxLevel"));
		Vector3 mob = Monsters [0].transform.position;
		Do ("wait 0.5");
		Assert.NotEqual (mob, Monsters [0].transform.position);
	}

	[Fact]
	public void TheReviewButtonOpensTheStorePageAndRemembersIt () {
		Start ();
		// The review button opens the store page and records in PlayerPrefs that it was opened.
		Assert.Contains ("OpenURL market://", Do ("click menu_button", "click review_button"));
		Assert.Equal (1, PlayerPrefs.GetInt ("game.review"));
	}

	[Fact]
	public void TheRemovedRangePassiveIsRefundedWithTheInfosPanel () {
		Start (Saved + "game.soul int 2;range int 3;attack_power int 1;attack_power_index int 1");
		Assert.True (Shown ("Infos"));
		// The save's range level 3 is removed and refunded, raising soul from 2 to 33, while the
		// Infos panel explains the change.
		Assert.Contains ("label SoulLabel: 33", Do ("show"));
		Assert.False (PlayerPrefs.HasKey ("range"));
		Do ("click dismiss_button");
		Assert.False (Shown ("Infos"));
		// After dismissal the panel stays hidden across a restart, and the refund is not paid
		// twice.
		Restart ();
		Assert.False (Shown ("Infos"));
		Assert.Equal (33, GameContext.soul);
	}

	[Fact]
	public void EscapeQuits () {
		Start ();
		// Game.Command returns true while the game keeps running and false once Escape quits it.
		Assert.True (Game.Command ("wait 0.1"));
		Assert.False (Game.Command ("key Escape"));
	}
}
