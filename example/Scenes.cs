// The host's scene builders: scene 0 ("Game": menu and game) and scene 1 ("StartInGame": the level restart),
// made in code with the objects, names, tags, layers, child orders and references the scripts look up.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
	// Layers, chosen for IgnoreCollisionScript: the camera's recycling box (10) never meets the zones (14) or
	// the puck (0), the skater (8) meets both; defenders and field tiles (13) meet everything.
	public const int SkaterLayer = 8, CameraLayer = 10, FieldLayer = 13, ZoneLayer = 14;
	/// <summary>
	/// TileHeight sizes every field sprite, each tile's box and RandomSpriteScript's sprites alike.
	/// RunSpeed is given to both the camera's and each skater's PlayerIdleMoveScript, so the two
	/// idle-move at the same speed.
	/// </summary>
	public const float TileHeight = 129.59f, RunSpeed = 8f;
	/// <summary>
	/// Skins sets the length of the spawner's pooledTypes array, and the loop fills every slot with
	/// its own skater.
	/// </summary>
	public const int Skins = 21;

	public static void BuildGame()
	{
		BuildScene(false);
	}

	public static void BuildStartInGame()
	{
		BuildScene(true);
	}

	/// <summary>
	/// One builder serves both scenes. The restart flag only moves the spawn point, drops the menu
	/// scroller, adds TouchdownCameraGameOverScript and the Restart part, and is passed on so
	/// Screens.Build leaves out the tutorial and social controller.
	/// </summary>
	static void BuildScene(bool restart)
	{
		GameObject cameraObject = Go("Main Camera", null, 0, -17.18f, "MainCamera", CameraLayer);
		// Go sets only a local position with z = 0, so the world position is set again to give the
		// camera z = -10, behind the z = 0 sprites it looks at.
		cameraObject.transform.position = new Vector3(0, -17.18f, -10);
		Camera camera = cameraObject.Add<Camera>();
		camera.orthographicSize = 10;
		// Anim is called with no pairs, so this animator has no triggers mapped.
		Anim(cameraObject);
		cameraObject.Add<CameraFollowScript>();
		cameraObject.Add<DebugCamraMove>().speed = 10;
		cameraObject.Add<PlayerIdleMoveScript>().speed = RunSpeed;
		cameraObject.Add<CameraDeathCenterScript>();
		cameraObject.Add<GizmosCameraScript>();
		// The box is 26 tall, more than the 20 units that an orthographic size of 10 shows, and
		// Box makes it a trigger.
		Box(cameraObject, 20, 26);

		BuildSound();
		GameObject controller = Go("GameController");
		controller.Add<IgnoreCollisionScript>();
		controller.Add<DebugLog>();
		GameObject fps = Go("FPS");
		fps.Add<FPSDisplay>();
		Go("EventSystem").Add<EventSystem>();
		// These three components are made before Screens.Build because it takes them as arguments
		// to wire the shop, retry and internet checks.
		SkinsUnlockChecker skinChecker = controller.Add<SkinsUnlockChecker>();
		CheckInternetConnection internet = controller.Add<CheckInternetConnection>();
		AdsController ads = controller.Add<AdsController>();

		// The skater, 21 skins pooled by the spawner.
		GameObject players = Go("Players");
		PlayerSpawnerScript spawner = Go("PlayerSpawner").Add<PlayerSpawnerScript>();
		spawner.playerHolder = players.transform;
		// Only scene 1 with a level above 0 spawns at 0.185. Scene 0, or scene 1 at level 0, uses
		// -22.18, which is 5 units below the camera's -17.18.
		spawner.SpawnPosition = restart && AppSettings.Level > 0 ? 0.185f : -22.18f;
		spawner.pooledTypes = new GameObject[Skins];
		for (int i = 0; i < Skins; i++)
			spawner.pooledTypes[i] = Skater("Skater " + i);

		// The fight sprite, puck, arrow and flick hand start far off the field (y -100, x -100 or
		// -50), out of the camera's view at load.
		GameObject fight = Go("Fight", null, 0, -100);
		fight.Add<FightAnimationScript>();
		Sprite(fight, "fight", 3, 3);
		GameObject puck = Go("puck", null, 0, -100, "Ball");
		Sprite(puck, "puck", 0.5f, 0.5f);
		// The radius 0.25 is half the puck's 0.5 sprite. The puck keeps layer 0 and the "Ball"
		// tag.
		Circle(puck, 0.25f);
		GameObject arrow = Go("Arrow", null, -100, 100);
		Sprite(arrow, "arrow", 1, 1);
		GameObject flick = Go("Flick", null, -50, 0);
		Anim(flick);
		Sprite(flick, "flick hand", 1, 1);

		// The field: the first tile, and the inactive template the camera's pooler copies.
		GameObject firstTile = Tile("Field", true);
		// The first tile and the template sit at the same y. Both are named "Field", but the
		// template is inactive, so a lookup of an active object by that name reaches only the
		// first tile.
		firstTile.transform.position = new Vector3(0, 59.935375f, 0);
		GameObject template = Tile("Field", false);
		template.transform.position = new Vector3(0, 59.935375f, 0);
		// The pooler goes on the camera only after the template exists, since its background field
		// is set right away.
		BackgroundPoolerScript pooler = cameraObject.Add<BackgroundPoolerScript>();
		pooler.background = template;
		GameObject menuBackground = Go("MenuBackground", null, 0, -22);
		Sprite(menuBackground, "menu field", 18, 30);
		if (!restart)
		{
			// Scene 0 only. Its touchPos (0, -20) and delta 3 match those given to the main menu's
			// MenuAnimationScript.
			MenuBgScroller scroller = menuBackground.Add<MenuBgScroller>();
			scroller.touchPos = new Vector2(0, -20);
			scroller.delta = 3;
			scroller.speed = 0.01f;
		}
		RandomSpriteScript randomSprite = Go("RandomSprite").Add<RandomSpriteScript>();
		// All three field looks and the menu look are 18 by TileHeight, the same size as a tile's
		// box.
		randomSprite.sprites = new[] { Art("field grass", 18, TileHeight), Art("field snow", 18, TileHeight), Art("field night", 18, TileHeight) };
		randomSprite.MenuSprite = Art("field menu", 18, TileHeight);
		// The weather objects are inactive children of RandomSprite.
		randomSprite.particleSnow = Go("Snow", randomSprite.gameObject, active: false);
		randomSprite.particleRain = Go("Rain", randomSprite.gameObject, active: false);
		randomSprite.particleLeaf = Go("Leaf", randomSprite.gameObject, active: false);

		// Defenders: 8 types (two of each keeper colour) in each pooler.
		GameObject opponents = Go("Opponents");
		EnemyPoolerScript small = Go("EnemyPooler").Add<EnemyPoolerScript>();
		small.opponentHolder = opponents.transform;
		small.pooledAmount = 10;
		EnemyBigPoolerScript big = Go("EnemyBigPooler").Add<EnemyBigPoolerScript>();
		big.opponentHolder = opponents.transform;
		big.pooledAmount = 10;
		small.pooledTypes = new GameObject[8];
		big.pooledTypes = new GameObject[8];
		// Each loop pass fills the same index in both poolers, so type i is "Defender i" in one
		// and "Big Defender i" in the other, 8 of each, all built inactive.
		for (int i = 0; i < 8; i++)
		{
			small.pooledTypes[i] = Defender("Defender " + i, false);
			big.pooledTypes[i] = Defender("Big Defender " + i, true);
		}
		OpponentSpawnScript opponentSpawn = Go("OpponentSpawn").Add<OpponentSpawnScript>();
		// The spawn script reads the size of the active first tile, not the template's.
		opponentSpawn.sizeScript = firstTile.GetComponent<BackgroundSizeScript>();
		GoalkeeperManager keepers = Go("Goalkeepers").Add<GoalkeeperManager>();
		GameObject[] keeper = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The four keepers are children of the manager's object and are handed over by index:
			// keeper[0] to goalkeeper1 through keeper[3] to goalkeeper4.
			keeper[i] = Go("Goalkeeper " + i, keepers.gameObject);
			Sprite(keeper[i], "goalkeeper " + i, 1.5f, 2);
		}
		keepers.goalkeeper1 = keeper[0];
		keepers.goalkeeper2 = keeper[1];
		keepers.goalkeeper3 = keeper[2];
		keepers.goalkeeper4 = keeper[3];

		// The fade is a child of the camera at local (0, 0), so it moves with the camera. Its 30
		// by 40 sprite is larger than the 20-unit-tall view.
		GameObject fade = Go("Fade", cameraObject, 0, 0);
		Sprite(fade, "black", 30, 40);
		SceneFadeInOutScript fadeScript = fade.Add<SceneFadeInOutScript>();
		fadeScript.black = new Color(0, 0, 0, 0.6f);

		// The counter camera: goal counter and the slow-motion pause bar.
		GameObject touchdownCamera = Ui("TouchdownCamera", null);
		SpriteFont counterFont = Ui("Counter", touchdownCamera).AddComponent<SpriteFont>();
		TouchdownCounterUpdateScript counter = counterFont.gameObject.Add<TouchdownCounterUpdateScript>();
		GameObject pauseBar = Ui("PauseBar", touchdownCamera);
		pauseBar.Add<MovePauseBar>();
		Image pauseFill = Img("PauseBarFill", pauseBar);
		// The pause bar's fill starts full at 1.
		pauseFill.fillAmount = 1;
		pauseFill.gameObject.Add<PauseCounterAnimationScript>();
		if (restart)
			touchdownCamera.Add<TouchdownCameraGameOverScript>();
		PauseTimerScript pauseTimer = Go("PauseTimer").Add<PauseTimerScript>();
		pauseTimer.counterCamera = touchdownCamera;
		// The timer is a CustomTimer on the PauseTimer object itself.
		pauseTimer.timer = pauseTimer.gameObject.Add<CustomTimer>();

		GameObject touchdownInfo = Ui("TouchdownInfo", null);
		InfoUpdateScript info = Ui("InfoCounter", touchdownInfo).AddComponent<SpriteFont>().gameObject.Add<InfoUpdateScript>();
		Img("TouchdownImage", touchdownInfo);
		Go("Confetti", touchdownInfo);

		ShootPopupManager shootPopup = Ui("ShootPopup", null).AddComponent<ShootPopupManager>();
		// The popup is the label's own object, which starts with the shoot text.
		shootPopup.popup = Label("ShootPopupText", shootPopup.gameObject, "FLICK UP TO SHOOT!").gameObject;

		// Screens, menus and pop-ups.
		GameController gc = controller.Add<GameController>();
		MenuManagerScript menu = controller.Add<MenuManagerScript>();
		Screens.Build(restart, gc, menu, spawner, skinChecker, internet, ads);
		gc.touchdownCounterPauseCamera = touchdownCamera;
		gc.touchdownInfo = touchdownInfo;
		gc.fightAnimation = fight;
		gc.playerSpawner = spawner;
		gc.scoreText1 = counter;
		gc.scoreText2 = info;
		menu.playerSpawner = spawner;
		menu.skinChecker = skinChecker;
		if (restart)
			Restart(cameraObject, menu);
	}

	static void BuildSound()
	{
		GameObject sound = Go("SoundManager");
		sound.Add<DontDestroy>();
		// Each effect clip is a separate AudioClip on the manager. The "crowd" name is used twice:
		// once as the crowd clip and once inside the crowdTheme source, as two distinct clips.
		SoundManagerScript s = sound.Add<SoundManagerScript>();
		sound.Add<AudioSource>();
		s.giftOpen = Clip("gift open");
		s.trumpet = Clip("trumpet");
		s.whistle = Clip("whistle");
		s.wooBooDoo = Clip("woo boo doo");
		s.countdown = Clip("countdown");
		s.buttonClick = Clip("button click");
		s.collision1 = Clip("collision 1");
		s.collision2 = Clip("collision 2");
		s.crowd = Clip("crowd");
		s.crowdAction = Clip("crowd action");
		s.gameOver = Clip("game over");
		s.touchdown = Clip("touchdown");
		// The two themes get their own AudioSource on child objects, apart from the manager's own
		// source.
		s.menuTheme = Source(Go("MenuTheme", sound), "menu theme");
		s.crowdTheme = Source(Go("CrowdTheme", sound), "crowd");
	}

	// A skater prefab: children 0-1 the hit sides, 2 the core that a tackle reaches, 3-4 the push/spin sides.
	static GameObject Skater(string name)
	{
		// Each skater starts inactive, tagged "Player", on SkaterLayer.
		GameObject p = Go(name, null, 0, 0, "Player", SkaterLayer, false);
		Sprite(p, name, 1.5f, 2);
		// StartRun leads to PlayerRunAnimation and StopRun to PlayerStopAnimation. The idle state
		// is set directly on the next line, since no trigger leads to it.
		Animator animator = Anim(p, "StartRun", "PlayerRunAnimation", "StopRun", "PlayerStopAnimation");
		animator.State = "PlayerIdleAnimation";
		PlayerControllerScript control = p.Add<PlayerControllerScript>();
		control.speed = 10;
		control.shiftTouch = new Vector2(0, 4);
		p.Add<Invincibility>();
		p.Add<PlayerIdleMoveScript>().speed = RunSpeed;
		p.Add<PlayerTouchdownScript>();
		p.Add<PlayerStopScript>().playerAnimator = animator;
		p.Add<PlayerShootScript>().playerAnimator = animator;
		// The body box is 1.6 by 2, and Box makes it a trigger like every collider built here.
		Box(p, 1.6f, 2);
		// The order of the Go calls sets the child order: HitLeft 0, HitRight 1, Core 2,
		// PushSpinLeft 3, PushSpinRight 4. AttackSense is made last, at index 5, so it does not
		// shift the others.
		GameObject hitLeft = Go("HitLeft", p, -0.7f, 0, null, SkaterLayer);
		hitLeft.Add<PlayerHitLeftScript>().playerAnimator = animator;
		Box(hitLeft, 0.4f, 1);
		GameObject hitRight = Go("HitRight", p, 0.7f, 0, null, SkaterLayer);
		hitRight.Add<PlayerHitRightScript>().playerAnimator = animator;
		Box(hitRight, 0.4f, 1);
		GameObject core = Go("Core", p, 0, 0, null, SkaterLayer);
		PlayerGameOverTriggerScript gameOver = core.Add<PlayerGameOverTriggerScript>();
		gameOver.playerAnimator = animator;
		// The core's circle starts disabled.
		Circle(core, 0.3f).enabled = false;
		GameObject pushLeft = Go("PushSpinLeft", p, -0.5f, 0.8f, null, SkaterLayer);
		pushLeft.Add<PlayerPushSpinLeftScript>().playerAnimator = animator;
		Box(pushLeft, 0.5f, 0.4f);
		GameObject pushRight = Go("PushSpinRight", p, 0.5f, 0.8f, null, SkaterLayer);
		pushRight.Add<PlayerPushSpinRightScript>().playerAnimator = animator;
		Box(pushRight, 0.5f, 0.4f);
		p.Add<AttackSenseScript>().attackSense = Go("AttackSense", p, 0, 1.5f, active: false);
		return p;
	}

	static GameObject Defender(string name, bool isBig)
	{
		// Defenders start inactive, tagged "Enemy", on FieldLayer.
		GameObject d = Go(name, null, 0, 0, "Enemy", FieldLayer, false);
		// Big defenders are 1.6 square with speed 2.5 and radius 0.6. Small ones are 1.2 square
		// with speed 3 and radius 0.45.
		Sprite(d, name, isBig ? 1.6f : 1.2f, isBig ? 1.6f : 1.2f);
		Animator animator = Anim(d);
		OpponentControllScript control = d.Add<OpponentControllScript>();
		control.speed = isBig ? 2.5f : 3f;
		control.animator = animator;
		if (isBig)
			d.Add<IsOpponentBig>();
		OpponentJumpScript jump = d.Add<OpponentJumpScript>();
		// Shadow is a child of the defender, handed to the jump script.
		jump.shadow = Go("Shadow", d);
		jump.opponentAnimator = animator;
		jump.controlScript = control;
		jump.isBig = isBig;
		Circle(d, isBig ? 0.6f : 0.45f);
		return d;
	}

	// A field tile, 129.59 tall: corners for the defender waves, the marker that spawns the next tile, the
	// touchdown, attack-end and goal-end zones, the goal and the zone behind it.
	static GameObject Tile(string name, bool active)
	{
		// The tile's children come in this order: W1, W2, H1, H2, SpawnNext, Marker, Touchdown,
		// AttackEnd, goal, GoalEnd, YouMissed.
		GameObject t = Go(name, null, 0, 0, null, FieldLayer, active);
		Sprite(t, "field grass", 18, TileHeight);
		Box(t, 18, TileHeight);
		t.Add<BackgroundSizeScript>();
		t.Add<BackgroundSpriteScript>();
		t.Add<BackgroundSpriteStoreScript>();
		Go("W1", t, -6, 40);
		Go("W2", t, 6, 40);
		Go("H1", t, 0, -40);
		Go("H2", t, 0, 40);
		Box(Go("SpawnNext", t, 0, 0, "SpawnNext", FieldLayer), 1, 1);
		Go("Marker", t, 0, 35);
		// Going up the tile the zones lie at y 48, 56, 60, 62 and 63.5, so a skater moving up
		// meets them in that order. All lie below the tile's half height of 64.795.
		GameObject touchdown = Go("Touchdown", t, 0, 48, "Touchdown", ZoneLayer);
		Box(touchdown, 18, 1);
		touchdown.Add<TouchdownDistanceCrowdActionScript>();
		Box(Go("AttackEnd", t, 0, 56, "AttackEnd", ZoneLayer), 18, 1);
		GameObject goal = Go("goal", t, 0, 60);
		Anim(goal);
		Sprite(goal, "goal", 6, 2);
		Box(Go("GoalEnd", t, 0, 62, "GoalEnd", ZoneLayer), 18, 1);
		// Unlike the other zones, YouMissed has no tag.
		Box(Go("YouMissed", t, 0, 63.5f, null, ZoneLayer), 8, 1).gameObject.Add<YouMissedDestroyerScript>();
		return t;
	}

	// Scene 1's own part: the fade that starts play by itself, the 3-2-1 and the cheers.
	static void Restart(GameObject cameraObject, MenuManagerScript menu)
	{
		Go("StartGame").Add<StartGameScript>();
		Go("RetryCheers", null, 0, 40).Add<RelocateRetryCheers>();
		// StartFade is a second fade on the camera, next to the one made in BuildScene.
		GameObject fade = Go("StartFade", cameraObject);
		Sprite(fade, "black", 30, 40);
		StartInGameFadeInScript startFade = fade.Add<StartInGameFadeInScript>();
		startFade.black = new Color(0, 0, 0, 0.6f);
		startFade.camera = cameraObject;
		startFade.menuAnimStart = menu.mainMenuCamera.GetComponent<MenuAnimationScript>();
		startFade.tutorial = menu.tutorialAnim;
		// RestartCanvas has no Image on its root, so it never counts as covering another screen.
		GameObject canvas = Ui("RestartCanvas", null);
		GameObject panel = Ui("RestartPanel", canvas);
		// The countdown label starts at "3". It gets its canvas, panel and its own countdown
		// source.
		RestartCounter count = Label("RestartCount", panel, "3").gameObject.Add<RestartCounter>();
		count.canvas = canvas;
		count.panel = Rect(panel);
		count.countdown = Source(count.gameObject, "countdown");
	}
}
