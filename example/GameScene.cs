/*
 * Builds every object of the game by hand through Obj, which creates a GameObject, parents it,
 * sets its local position and then its active flag; Sprite, Widget, Label, Button and Text each
 * add components on top of Obj. Build then wires components together by assigning their public
 * fields, so a component's fields are still empty when AddComponent returns it and are only filled
 * on the lines that follow. Templates meant for cloning are gathered under an inactive Prefabs
 * object; the zone backgrounds, the spawners, the camera and the UI tree under GameContext come
 * after them. Clip and Animate turn plain arguments into animation clips whose timed events name
 * the methods to call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "game_scene", built in code: what Unity's scene file, prefabs and animator controllers would hold. The art
/// is blank placeholders. The Hero comes first and the GameContext object second, so that GameContext.Awake
/// resets the events before any other Awake and the Hero's Starts run before GameContext.Start.
/// </summary>
public static class GameScene {
	/// <summary>
	/// Each call makes a fresh copy of every object, so calling it twice would give two Heroes, two
	/// GameContexts and two of every button.
	/// </summary>
	public static void Build () {
		// The Hero stands at x 0 and y 0.2, the same height that Monster gives every mob and that
		// LeftSpawner and RightSpawner use.
		GameObject hero = Obj ("Hero", null, 0f, 0.2f);
		hero.AddComponent<HeroStats> ();
		HeroPassives passives = hero.AddComponent<HeroPassives> ();
		hero.AddComponent<HeroAdvancedStats> ();
		HeroController heroController = hero.AddComponent<HeroController> ();
		// Attack1 lasts 0.3 s and calls DealDamage halfway, at 0.15 s, then EndAttack at its end;
		// Miss only calls EndAttack at 0.3 s; neither loops, unlike Idle.
		Animate (hero, Clip ("Idle", 1f, true), Clip ("Attack1", 0.3f, false, 0.15f, "DealDamage", 0.3f, "EndAttack"),
			Clip ("Miss", 0.3f, false, 0.3f, "EndAttack"));
		hero.AddComponent<SpriteRenderer> ();
		// Two AudioSources sit on the same object, so each field keeps its own reference;
		// GetComponent<AudioSource> would return just one of them.
		heroController.swordSound = hero.AddComponent<AudioSource> ();
		heroController.hitSound = hero.AddComponent<AudioSource> ();
		// Both auras are child sprites centred on the Hero and created inactive.
		heroController.superpowerAura = Sprite ("SuperpowerAura", hero, 0f, 0f, false);
		heroController.invulnerabilityAura = Sprite ("InvulnerabilityAura", hero, 0f, 0f, false);

		GameObject ui = Obj ("GameContext", null);
		GameContext context = ui.AddComponent<GameContext> ();
		context.Hero = hero;

		GameObject monsters = Obj ("Monsters_container", null);
		Obj ("Gold_container", null);
		Obj ("TextFactoryContainer", null);
		GameObject prefabs = Obj ("Prefabs", null);
		// Deactivated before any child is added, so every template built under it is inactive in
		// the hierarchy while its own active flag stays true; GameObject.Find and
		// FindGameObjectsWithTag skip them, so the coin template never counts among the goldCoin
		// objects the tests sum.
		prefabs.SetActive (false);

		TextFactory texts = Obj ("TextFactory", null).AddComponent<TextFactory> ();
		// Text keeps red at 1 and takes green and blue, so damage_text is white (1, 1, 1),
		// critical_text and gold_text are (1, 1, 0.8), evade_text is (1, 0.8, 0.8) and
		// hero_damage_text is (1, 1, 0), yellow; TextFactory receives the five in this order.
		texts.textObj = new [] { Text ("damage_text", prefabs, 1f, 1f), Text ("critical_text", prefabs, 1f, 0.8f),
			Text ("gold_text", prefabs, 1f, 0.8f), Text ("evade_text", prefabs, 0.8f, 0.8f), Text ("hero_damage_text", prefabs, 1f, 0f) };

		// Prefabs: the coin, the mobs, the archer's arrow, the mob group and the boss group.
		GameObject coin = Sprite ("GoldCoin", prefabs, 0f, 0f);
		// The goldCoin tag is what the tests' Coins helper searches for.
		coin.tag = "goldCoin";
		Box (coin, 0.05f, 0.05f);
		coin.AddComponent<CoinController> ();
		// After the coin, the arguments are: collider width, attack loop length, base HP and its
		// step, base power and its step, speed, range, base gold and its step. At saved level 2,
		// the combat test reads 12 HP and 15 power for a Ghoul built from 6 and 2, and 6 and 3.
		GameObject skeleton = Monster<MonsterController> ("Skeleton", prefabs, coin, 0.1f, 1f, 8f, 2f, 3f, 2f, 0.25f, 0.2f, 1, 1f);
		GameObject zombie = Monster<MonsterController> ("Zombie", prefabs, coin, 0.12f, 1f, 14f, 3f, 4f, 2f, 0.15f, 0.2f, 2, 1f);
		GameObject ghoul = Monster<MonsterController> ("Ghoul", prefabs, coin, 0.1f, 1f, 6f, 2f, 6f, 3f, 0.4f, 0.2f, 1, 1f);
		// The archer is 0.4 wide and attacks on a 2 s loop from range 0.42, the distance from the
		// Hero at which the tests find it holding. Monster gives it SpawnArrow instead of
		// DealDamage, at the loop's midpoint of 1 s.
		GameObject archer = Monster<SkeletonArcherController> ("SkeletonArcher", prefabs, coin, 0.4f, 2f, 6f, 2f, 4f, 2f, 0.25f, 0.42f, 2, 1f);
		SkeletonArcherController archerController = archer.GetComponent<SkeletonArcherController> ();
		// The spawn point sits 0.05 toward the left of the archer, which is the side a mob at x
		// 1.2 faces.
		archerController.arrowSpawn = Obj ("ArrowSpawn", archer, -0.05f, 0f);
		archerController.arrowSpeed = 0.3f;
		// The arrow is its own template under Prefabs, not a child of the archer, and it shares
		// the monster tag with the mobs.
		archerController.arrowObject = Sprite ("Arrow", prefabs, 0f, 0f);
		archerController.arrowObject.tag = "monster";
		Box (archerController.arrowObject, 0.05f, 0.02f);
		archerController.arrowObject.AddComponent<SkeletonArrowBehaviour> ();
		// The wave spawner and the scripted spawner share this one mob list.
		GameObject[] mobs = { skeleton, zombie, ghoul, archer };
		GameObject mobGroup = Obj ("MobGroup", prefabs);
		mobGroup.AddComponent<MobGroup> ();
		GameObject boss = Obj ("OgreBoss", prefabs);
		boss.AddComponent<MobGroup> ();
		// The Ogre is built under the boss group rather than directly under Prefabs, so it is
		// cloned together with the group. Its base HP is 30 with a step of 10, and it drops 10
		// gold with a step of 5.
		GameObject ogre = Monster<MonsterController> ("Ogre", boss, coin, 0.16f, 1f, 30f, 10f, 8f, 2f, 0.15f, 0.22f, 10, 5f);
		// Only the Ogre gets knockback_immune set; the four ordinary mobs keep the field's
		// default.
		ogre.GetComponent<MonsterController> ().knockback_immune = true;

		// The zones: a background and a spawner for each block of five levels.
		GameObject forest = Sprite ("forest_background", null, 0f, 0.3f);
		// The cloud, bird, ground and pebble are children of the forest, which sits at y 0.3. The
		// ground at local y -0.3 therefore ends up at world y 0, and all four follow the forest
		// when the backgrounds are pushed back in z.
		GameObject cloud = Sprite ("Cloud", forest, 0.8f, 0.5f);
		cloud.AddComponent<DirectionalMovement> ().direction = new Vector3 (-0.01f, 0f, 0f);
		cloud.AddComponent<DestroyWhenInvisible> ();
		GameObject bird = Sprite ("Bird", forest, -0.9f, 0.4f);
		bird.AddComponent<DirectionalMovement> ().direction = new Vector3 (0.01f, 0f, 0f);
		DestroyAt birdEnd = bird.AddComponent<DestroyAt> ();
		birdEnd.limit = new Vector3 (1.9f, 2f, 10f);
		birdEnd.limitSize = new Vector3 (-1f, -2f, -10f);
		GameObject ground = Obj ("Ground", forest, 0f, -0.3f);
		ground.tag = "ground";
		Box (ground, 4f, 0.1f);
		GameObject pebble = Sprite ("Pebble", forest, 0.6f, 0.1f);
		// The pebble's box is a trigger, so it reports overlaps instead of blocking. Bounce gets
		// an upward vector of 0.02 and a gravity coefficient of 0.001.
		Box (pebble, 0.03f, 0.03f).isTrigger = true;
		Bounce bounce = pebble.AddComponent<Bounce> ();
		bounce.bounceVector = new Vector3 (0f, 0.02f, 0f);
		bounce.gravityCoef = 0.001f;
		GameObject graveyard = Sprite ("graveyard_background", null, 0f, 0.3f);
		// Both backgrounds move to z 5, which puts them behind the objects at z 0 as seen from the
		// camera at z -10.
		foreach (GameObject background in new [] { forest, graveyard }) {
			background.transform.position += new Vector3 (0f, 0f, 5f);
		}

		// The LevelManager sits on Spawner, with both spawners as its children. Its backgrounds
		// and spawners arrays list them in the same order: forest with the wave spawner, graveyard
		// with the scripted spawner.
		GameObject spawner = Obj ("Spawner", null);
		LevelManager levels = spawner.AddComponent<LevelManager> ();
		MobSpawner waves = Obj ("MobSpawner", spawner).AddComponent<MobSpawner> ();
		waves.mobs = mobs;
		waves.mobGroup = mobGroup;
		waves.bosses = new [] { boss };
		waves.waveDuration = 10f;
		waves.delayAfterWave = 1f;
		waves.delayBeforeBoss = 2f;
		// The interval settings are a start of 2.5, a final value of 1 and wave 20 for reaching
		// it; maxMobPerGroup caps each group at 3.
		waves.startSpawnInterval = 2.5f;
		waves.finalSpawnInterval = 1f;
		waves.finalSpawnIntervalAtWave = 20;
		waves.maxMobPerGroup = 3;
		waves.monsterContainer = monsters;
		waves.hero = hero;
		SpawnerController scripted = Obj ("ScriptedSpawner", spawner).AddComponent<SpawnerController> ();
		scripted.monsters = mobs;
		// The left spawner is turned 180 degrees about y, so it faces the opposite way to the
		// right one. Both sit 1.2 from the Hero, the x at which Monster places every mob.
		Obj ("LeftSpawner", scripted.gameObject, -1.2f, 0.2f).transform.eulerAngles = new Vector3 (0f, 180f, 0f);
		Obj ("RightSpawner", scripted.gameObject, 1.2f, 0.2f);
		levels.backgrounds = new [] { forest, graveyard };
		levels.spawners = new [] { waves.gameObject, scripted.gameObject };

		// orthographicSize is half the visible height, so the camera at y 0.3 shows 1.2 units,
		// from y -0.3 to 0.9.
		Camera camera = Obj ("Main Camera", null, 0f, 0.3f).AddComponent<Camera> ();
		camera.transform.position += new Vector3 (0f, 0f, -10f);
		camera.orthographicSize = 0.6f;

		// The UI, under the GameContext object.
		context._goldTexts = new [] { Label ("GoldLabel", ui, "") };
		// Gold and soul each get an array holding one label, which starts empty.
		context._soulTexts = new [] { Label ("SoulLabel", ui, "") };
		GameObject heroBar = Obj ("HeroHealthBar", ui);
		heroBar.AddComponent<HeroHealthBarController> ();
		Label ("HPAmount", heroBar, "");
		// The boss bar holds a bar sprite with the hp label inside it, plus a name label beside
		// it.
		GameObject bossBar = Obj ("BossHealthBar", ui);
		bossBar.AddComponent<BossHealthBarController> ();
		Label ("hp", Widget<UISprite> ("bar", bossBar), "");
		Label ("name", bossBar, "");
		UILabel waveText = Label ("WaveText", ui, "");
		waveText.gameObject.AddComponent<WaveTextBehaviour> ();
		// The wave text starts 3000 units to the left in UI space, well outside the view.
		waveText.transform.localPosition = new Vector3 (-3000f, 0f, 0f);
		context.WaveText = waveText.gameObject;

		GameObject leftSide = Obj ("left_side", ui);
		leftSide.AddComponent<Attack> ().side = "left";
		GameObject rightSide = Obj ("right_side", ui);
		rightSide.AddComponent<Attack> ().side = "right";
		context.toActivateOnStart = new [] { leftSide, rightSide };
		leftSide.SetActive (false);
		rightSide.SetActive (false);
		// Each attack button carries a TAP hint label; the combat test checks that no TAP text is
		// left on screen after the first click.
		Label ("left_hint", Button<AttackLeft> ("attack_left_button", ui).gameObject, "TAP LEFT");
		Label ("right_hint", Button<AttackRight> ("attack_right_button", ui).gameObject, "TAP RIGHT");
		// The third argument is intUnlock: 3 for tornado, 6 for superpower and 10 for
		// invulnerability.
		Skill ("tornado", ui, 3);
		Skill ("superpower", ui, 6);
		Skill ("invulnerability", ui, 10);

		// The pause menu and the panels it opens.
		ShowMenu showMenu = Button<ShowMenu> ("menu_button", ui);
		// The menu background is a direct child of the UI, not of Menu, and resume is given the
		// same object, so the show and hide buttons act on one background.
		showMenu.menuBackground = Widget<UISprite> ("MenuBackground", ui);
		showMenu.target = Obj ("Menu", ui);
		Label ("menu_text", showMenu.target, "PAUSED");
		GameObject stats = Obj ("StatsPanel", ui, 0f, 0f, false);
		GameObject passivesPanel = Obj ("PassivesPanel", ui, 0f, 0f, false);
		GameObject ascendBackground = Widget<UISprite> ("AscendBackground", ui, false);
		GameObject ascend = Obj ("AscendPanel", ui, 0f, 0f, false);
		// menus lists every panel the pause menu knows of, including the ascend background,
		// alongside its own target, Menu.
		showMenu.menus = new [] { stats, passivesPanel, ascendBackground, ascend };
		Button<ShowObjectButton> ("stats_button", showMenu.target).targets = new [] { stats };
		Button<ShowObjectButton> ("passives_button", showMenu.target).targets = new [] { passivesPanel };
		// The ascend button shows the background and the panel together, and the ascend close
		// button is given the same two.
		Button<ShowObjectButton> ("ascend_button", showMenu.target).targets = new [] { ascendBackground, ascend };
		Button<OnClickEvent> ("review_button", showMenu.target).eventName = "ReviewButton";
		HideMenu resume = Button<HideMenu> ("resume_button", showMenu.target);
		resume.target = showMenu.target;
		resume.menuBackground = showMenu.menuBackground;

		// statNames and statKinds are parallel: entry i of each describes the same stat, so they
		// must keep the same order and length, or the loop reads past the end of statKinds.
		string[] statNames = { "strength", "dexterity", "intelligence", "vitality", "luck" };
		HeroStats.Stats[] statKinds = { HeroStats.Stats.STRENGTH, HeroStats.Stats.DEXTERITY, HeroStats.Stats.INTELLIGENCE,
			HeroStats.Stats.VITALITY, HeroStats.Stats.LUCK };
		// Each stat gets a name label, a value label driven by HeroStatsUpdate, an add button and
		// a cost label that the button holds as costObject, all placed directly under StatsPanel.
		for (int i = 0; i < statNames.Length; i++) {
			Label (statNames [i], stats, statNames [i]);
			Label (statNames [i] + "_value", stats, "").gameObject.AddComponent<HeroStatsUpdate> ().stat = statKinds [i];
			AddHeroStats add = Button<AddHeroStats> ("add_" + statNames [i], stats);
			add.stat = statKinds [i];
			add.costObject = Label (statNames [i] + "_cost", stats, "").gameObject;
			add.costObject.AddComponent<UpdateCost> ();
		}
		// Each pair is an advanced stat key and the starting text of its label, ## included;
		// AdvancedStatText receives the key.
		string[][] advanced = { new [] { "power", "Power: ##" }, new [] { "max_hp", "HP: ##" }, new [] { "regen", "Regeneration: ## a second" },
			new [] { "crit_chance", "Critical chance: ##%" }, new [] { "crit_damage", "Critical damage: +##%" },
			new [] { "evasion", "Evasion: ##%" }, new [] { "gold_drop", "Gold drop: +##%" }, new [] { "life_leech", "Life leech: ##%" } };
		foreach (string[] stat in advanced) {
			Label (stat [0] + "_text", stats, stat [1]).gameObject.AddComponent<AdvancedStatText> ().stat = stat [0];
		}
		Button<HideObjectButton> ("stats_close", stats).targets = new [] { stats };

		// PassiveTable carries the UITable and also becomes HeroPassives.passiveTable;
		// AddPassiveButton goes into it ahead of the rows.
		GameObject table = Obj ("PassiveTable", passivesPanel);
		table.AddComponent<UITable> ();
		passives.passiveTable = table;
		Label ("SoulAmount", Button<AddPassiveBehaviour> ("AddPassiveButton", table).gameObject, "");
		List<GameObject> rows = new List<GameObject> ();
		// One row is made per name in HeroPassives.PassivesList, and rows keeps them in that
		// order, so entry i of passivesDiv belongs to entry i of the list.
		foreach (string passive in HeroPassives.PassivesList) {
			GameObject row = Obj (passive + "_passive", table);
			Label ("DescriptionLabel", Obj ("BarDiv", row), "");
			UpgradePassive upgrade = Button<UpgradePassive> ("upgrade", row);
			upgrade.passiveName = passive;
			upgrade.costObject = Label ("cost", upgrade.gameObject, "").gameObject;
			upgrade.costObject.AddComponent<UpdateCost> ();
			rows.Add (row);
		}
		passives.passivesDiv = rows.ToArray ();
		Button<HideObjectButton> ("passives_close", passivesPanel).targets = new [] { passivesPanel };

		AscendMenu ascendMenu = ascend.AddComponent<AscendMenu> ();
		// The panel is set to slide in from 800 units below over 0.5 s; only from and duration are
		// set here.
		TweenPosition slide = ascend.AddComponent<TweenPosition> ();
		slide.from = new Vector3 (0f, -800f, 0f);
		slide.duration = 0.5f;
		Label ("ascend_text", ascend, "ASCEND: start over with");
		ascendMenu.goldRewardText = Label ("ascend_gold", ascend, "").gameObject;
		ascendMenu.soulRewardText = Label ("ascend_soul", ascend, "").gameObject;
		// AscendButton and the close button are both given the panel itself; the close button is
		// also given the background.
		Button<AscendButton> ("AscendButton", ascend).ascendMenu = ascend;
		HideAscendMenu closeAscend = Button<HideAscendMenu> ("ascend_close", ascend);
		closeAscend.menu = ascend;
		closeAscend.background = ascendBackground;

		// The end screens: active at load so that SoulReward registers in its Awake, then hidden at start.
		GameObject end = Obj ("EndPanel", ui);
		Label ("end_text", end, "WAVE CLEARED");
		Label ("SoulReward", end, "").gameObject.AddComponent<SoulReward> ();
		Button<EndMenuButtonBehaviour> ("replay_button", end).position = EndMenuButtonBehaviour.PosEnum.LEFT;
		Button<EndMenuButtonBehaviour> ("next_button", end).position = EndMenuButtonBehaviour.PosEnum.RIGHT;
		// EndPanel is still active at this point, which this lookup needs: GetComponentsInChildren
		// skips inactive objects, so both end buttons only get a DelayButton because the panel is
		// hidden later.
		foreach (EndMenuButtonBehaviour button in end.GetComponentsInChildren<EndMenuButtonBehaviour> ()) {
			button.gameObject.AddComponent<DelayButton> ();
		}
		GameObject death = Obj ("DeathPanel", ui);
		Label ("death_text", death, "YOU DIED");
		Button<RestartLevelButton> ("restart_button", death);
		context.EndMenu = end;
		context.DeathMenu = death;

		// Infos is created inactive, and its dismiss button carries the DismissInfos event.
		context.Infos = Obj ("Infos", ui, 0f, 0f, false);
		Label ("infos_text", context.Infos, "The range passive is gone: its soul is given back.");
		Button<OnClickEvent> ("dismiss_button", context.Infos).eventName = "DismissInfos";
		context.Spawner = spawner;
		// Both end screens and the menu background stay active at load and are listed here to be
		// switched off at start.
		context.toDesactivateOnStart = new [] { end, death, showMenu.menuBackground };
	}

	/// <summary>
	/// The parent is set before the position, so x and y are local to the parent, or world
	/// coordinates when there is none. z is always 0 here and has to be changed afterwards, as the
	/// backgrounds and camera do. SetActive runs last, so the rest of Build sees an object made
	/// with active false as inactive.
	/// </summary>
	static GameObject Obj (string name, GameObject parent, float x = 0f, float y = 0f, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3 (x, y, 0f);
		go.SetActive (active);
		return go;
	}

	static GameObject Sprite (string name, GameObject parent, float x, float y, bool active = true) {
		GameObject go = Obj (name, parent, x, y, active);
		go.AddComponent<SpriteRenderer> ();
		return go;
	}

	/// <summary>
	/// The widget always sits at its parent's origin; T is a UIWidget such as UISprite.
	/// </summary>
	static GameObject Widget<T> (string name, GameObject parent, bool active = true) where T : UIWidget, new () {
		GameObject go = Obj (name, parent, 0f, 0f, active);
		go.AddComponent<T> ();
		return go;
	}

	static UILabel Label (string name, GameObject parent, string text) {
		UILabel label = Obj (name, parent).AddComponent<UILabel> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Every button is one GameObject holding a UISprite, a UIButton and the behaviour T, which is
	/// why callers attach labels to button.gameObject.
	/// </summary>
	static T Button<T> (string name, GameObject parent) where T : MonoBehaviour, new () {
		GameObject go = Widget<UISprite> (name, parent);
		go.AddComponent<UIButton> ();
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// All the names follow from skill: tornado gives tornado_button, the event tornadoSkill and a
	/// tornado_text label inside the button.
	/// </summary>
	static void Skill (string skill, GameObject parent, int intUnlock) {
		SkillButtonBehaviour button = Button<SkillButtonBehaviour> (skill + "_button", parent);
		button.skillName = skill;
		button.skillEvent = skill + "Skill";
		button.intUnlock = intUnlock;
		button.text = Label (skill + "_text", button.gameObject, "").gameObject;
	}

	/// <summary>
	/// The depth is fixed at 0.1 whatever the width and height.
	/// </summary>
	static BoxCollider Box (GameObject go, float width, float height) {
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.size = new Vector3 (width, height, 0.1f);
		return box;
	}

	/// <summary>
	/// The object is returned rather than the label, because textObj holds GameObjects.
	/// </summary>
	static GameObject Text (string name, GameObject parent, float green, float blue) {
		UILabel label = Label (name, parent, "");
		label.color = new Color (1f, green, blue);
		label.gameObject.AddComponent<FloatingText> ();
		return label.gameObject;
	}

	// A mob standing at x = 1.2, facing left; it attacks once a loop of attackLength.
	static GameObject Monster<T> (string name, GameObject parent, GameObject coin, float width, float attackLength,
		float baseHP, float hpStep, float basePower, float powerStep, float speed, float range, int baseGold, float goldStep)
		where T : MonsterController, new () {
		GameObject go = Sprite (name, parent, 1.2f, 0.2f);
		go.tag = "monster";
		MonsterStats stats = go.AddComponent<MonsterStats> ();
		stats.baseHP = baseHP;
		stats.hpStep = hpStep;
		stats.basePower = basePower;
		stats.powerStep = powerStep;
		stats.speed = speed;
		stats.range = range;
		stats.baseGold = baseGold;
		stats.goldStep = goldStep;
		go.AddComponent<T> ().gold_object = coin;
		Box (go, width, 0.2f);
		string hit = typeof (T) == typeof (SkeletonArcherController) ? "SpawnArrow" : "DealDamage";
		Animate (go, Clip ("Move", 0.5f, true), Clip ("Attack", attackLength, true, attackLength / 2f, hit),
			Clip ("Attacked", 0.3f, false), Clip ("Death", 0.3f, false, 0.3f, "Death"));
		Sprite ("Health_bar", go, 0f, 0.15f);
		return go;
	}

	/// <summary>
	/// The Animator only gets its clip list; no controller or transitions are set.
	/// </summary>
	static void Animate (GameObject go, params AnimationClip[] clips) {
		go.AddComponent<Animator> ().clips = clips;
	}

	// events: a time and a method name, in turn
	static AnimationClip Clip (string name, float length, bool loop, params object[] events) {
		// The pairs are read by casting, so each time must be a boxed float: writing 1 instead of
		// 1f throws InvalidCastException, and a trailing odd argument is dropped by the halving.
		// For Clip ("Miss", 0.3f, false, 0.3f, "EndAttack"), the list holds one event, EndAttack
		// at 0.3 s.
		AnimationEvent[] list = new AnimationEvent [events.Length / 2];
		for (int i = 0; i < list.Length; i++) {
			list [i] = new AnimationEvent { time = (float) events [2 * i], functionName = (string) events [2 * i + 1] };
		}
		return new AnimationClip { name = name, length = length, isLooping = loop, events = list };
	}
}
