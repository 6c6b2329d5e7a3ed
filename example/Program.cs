// The start: there is no engine here, so this program plays its part. It registers the scenes (as builders) and the
// prefabs the run needs as blank placeholders, loads the first scene, drives the main menu and a pinball round by
// frames, input and the messages the engine's physics and UI would send, and prints what src/ computes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
	const float Frame = 1f / 30f;
	static TextWriter Out;
	static readonly List<GameObject> roots = new List<GameObject>();
	static int logShown;
	static string level;

	static int Main()
	{
		Out = Console.Out;
		Console.SetOut(TextWriter.Null);   // the engine's log is printed below, after each step
		Messenger<GameObject>.AddListener("FinishedTransitionOn", s => Say("screen on: " + s.name));
		Messenger<int>.AddListener("scoredata_finalscore", s => Say("final score readout: " + s));

		// The scene data: screen prefabs (a GameObject with a GameScreen), the loading screen, the scenes.
		foreach (string screen in new[] { "LoadingPrefab", "UI_AssumeThePosition", "UI_HelpScreen" })
			EngineHost.RegisterPrefab("GameUI/" + screen, Prefab(screen, typeof(GameScreen)));
		Scene("StartUp", () => Obj("GameStartUp", null, null, typeof(GameStartUp)).AddComponent<LoadScreenLogic>().levelToLoad = "UI_MainMenu");
		Scene("UI_MainMenu", BuildMainMenu);
		Scene("EmptyLoadingScene", () => Obj("SceneLoader", null, null, typeof(SceneLoader)));
		Scene("BrimstonePinball", BuildArena);

		// 1. The first scene: GameStartUp beside a LoadScreenLogic, which loads the main menu.
		Say("== load StartUp");
		Application.LoadLevel("StartUp");
		Step(3);
		Say("tilt setting: " + TiltSensitivitySetting.GetTiltSetting() + ", IAP enabled: " + GameStartUp.IAP_ENABLED);

		// 2. The main menu: let it settle, centre Classic (a click on its MenuItemFocuser), pick Classic, open Help.
		Say("== main menu");
		Step(20);
		UICenterOnChildCircle grid = Object.FindObjectOfType<UICenterOnChildCircle>();
		Say("centred: " + grid.centeredObject.name + MenuState());
		LeaderboardModel board = Object.FindObjectOfType<LeaderboardModel>();
		Say("leaderboard " + board.gameTypeLeaderboard + ": loaded " + board.isLoaded + ", " + board.GetInGameLeaderboardList().Count + " entries");
		GameObject classic = GameObject.Find("ClassicItem");
		classic.SendMessage("OnClick");   // focuser centres it; its button is still dim, so no pick yet
		Step(20);
		Say("after click on ClassicItem, centred: " + grid.centeredObject.name + MenuState());
		classic.SendMessage("OnClick");   // now lit: Classic picks its level
		Say("level picked: " + UIState.Instance.LevelToLoad + " (tutcomplete=" + PlayerPrefs.GetInt("tutcomplete", 0) + ")");
		Step(30);
		GameObject.Find("HelpButton").SendMessage("OnClick");
		Step(30);

		// 3. The pinball arena, through LoadScreenLogic's two-step load (loading screen, EmptyLoadingScene, arena).
		Say("== load BrimstonePinball");
		LoadScreenLogic.LoadLevel("BrimstonePinball");
		Step(20);

		// 4. Tilt the device; the spawner brings baddies in while the ship steers.
		PlayerControl player = Object.FindObjectOfType<PlayerControl>();
		Say("player at " + player.transform.position + "; tilting");
		Input.acceleration = new Vector3(0.25f, 0.35f, -0.9f);
		Step(100);
		Say("player at " + player.transform.position + ", heading " + player.currentDesiredRotation.ToString("0") + " deg, baddies: "
			+ PinBarrier.AllBarriers.Count + " (" + PinBarrier.AllBarriers.Count(b => b.IsSpawned) + " spawned)");

		// 5. The ball hits the spawned baddies (as its collisions would), two damage a hit.
		ScoreData score = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
		foreach (PinBarrier b in PinBarrier.AllBarriers.Where(b => b.IsSpawned).ToList())
			while (b && b.health > 0) { b.OnHit(2); Step(1); }
		Step(2);
		Say("score: " + score.score + ", combo: x" + score.currentCombo + ", baddies killed: " + PinballScoreKeeper.BaddiesKilled
			+ ", chain: " + string.Join(", ", ComboMonitor.Instance.Links.Select(l => l.name)));
		AudioClip taunt = Object.FindObjectOfType<BaronVoiceSystem>().GetComponent<AudioSource>().clip;
		Say("the Baron's last taunt: " + (taunt ? taunt.name : "none"));

		// 6. A KillPlayerCollider touches the ship; the crash runs (revive or bonus) until the game ends.
		Say("== crash");
		GameObject spikes = GameObject.Find("Spikes");
		GameFlowControl flow = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>();
		Vector3 target = Vector3.zero;
		for (int i = 0; i < 1200 && !flow.gameEnded; i++)
		{
			if (player.gameObject.activeSelf && player.IsKillable()) spikes.SendMessage("OnTriggerEnter", player.collider);
			Step(1);
			RevivalTarget t = Object.FindObjectOfType<RevivalTarget>();
			if (t) target = t.transform.position;
		}
		Step(2);
		Say("game ended: " + flow.gameEnded + " at t=" + Time.time.ToString("0.00") + ", revives: " + flow.revives
			+ ", ship landed at " + player.transform.position + ", revival target at " + target);
		Say("score: " + score.score + ", combo: x" + score.currentCombo + ", high score shown: " + score.highscore);
		Social.LoadAchievements(list => Say("awards unlocked: " + string.Join(", ", list.Where(a => a.completed).Select(a => a.id))));
		Step(1);
		int exceptions = EngineHost.Log.Count(l => l.StartsWith("Exception") || l.StartsWith("Error"));
		Say("errors in the engine log: " + exceptions);
		return 0;
	}

	// Advances frames; after each, prints the engine's new log lines and the level if one was loaded.
	static void Step(int frames)
	{
		for (int i = 0; i <= frames; i++)
		{
			if (i > 0) EngineHost.Step(Frame);
			for (; logShown < EngineHost.Log.Count; logShown++) Out.WriteLine("    | " + EngineHost.Log[logShown]);
			if (Application.loadedLevelName != level) Out.WriteLine("level loaded: " + (level = Application.loadedLevelName) + " at t=" + Time.time.ToString("0.00"));
		}
	}

	static void Say(string line) { Step(0); Out.WriteLine(line); }

	static string MenuState()
	{
		string panels = string.Join(" ", Object.FindObjectsOfType<MenuItemListener>().Select(l => l.name));
		string lit = string.Join(" ", Object.FindObjectsOfType<JewelDimmer>().Where(j => j.IsLit()).Select(j => j.transform.parent.name));
		string bgs = string.Join(" ", Object.FindObjectsOfType<BGFadeListener>().Select(f => f.name + "(a=" + f.CurrentColor.a.ToString("0.0") + ")"));
		return "; panels shown: " + panels + "; lit: " + lit + "; backgrounds: " + bgs;
	}

	// A scene object: roots stay inactive until the scene is built, so fields are set before Awake, as when a scene's data loads.
	static GameObject Obj(string name, Transform parent = null, string tag = null, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) { g.transform.parent = parent; g.transform.localPosition = Vector3.zero; }
		else { g.SetActive(false); roots.Add(g); }
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	// A scene's builder; its roots wake together once it has run.
	static void Scene(string name, Action build)
	{
		EngineHost.RegisterScene(name, () => { build(); foreach (GameObject g in roots) g.SetActive(true); roots.Clear(); });
	}

	// A blank prefab: outside the scene until instantiated.
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject p = EngineHost.CreatePrefab(name);
		foreach (Type t in components) p.AddComponent(t);
		return p;
	}

	// The menu: a carousel of mode items with jewels, a panel (listener + background linker) and a background per mode.
	static void BuildMainMenu()
	{
		GameObject menu = Obj("MainMenu", null, null, typeof(MainMenuLogic));
		UICenterOnChildCircle grid = Obj("ModeGrid", menu.transform).AddComponent<UICenterOnChildCircle>();
		menu.AddComponent<MenuItemEmitter>().childManager = grid;
		BGFader fader = Obj("Backgrounds", menu.transform).AddComponent<BGFader>();
		List<BGFader.BGEntry> entries = new List<BGFader.BGEntry>();
		foreach (GameType mode in new[] { GameType.Classic, GameType.CodeRed, GameType.BrimstonePinball })
		{
			GameObject item = Obj(mode + "Item", grid.transform);
			item.transform.localPosition = new Vector3(((int)mode - 1) * 300, 0, 0);   // CodeRed starts in the middle
			JewelDimmer jewel = Obj("Jewel", item.transform).AddComponent<JewelDimmer>();
			jewel.targetItem = item; jewel.dimTint = new Color(0.4f, 0.4f, 0.4f, 1); jewel.undimTint = Color.white;
			GameObject panel = Obj(mode + "Panel", menu.transform, null, typeof(UIPanel));
			panel.SetActive(false);
			WidgetAlphaTransition fade = panel.AddComponent<WidgetAlphaTransition>();
			fade.transitionInEnabled = fade.transitionOutEnabled = true; fade.alphaInStart = fade.alphaOutEnd = 0; fade.alphaInTime = fade.alphaOutTime = 0.25f;
			panel.AddComponent<MenuItemListener>().targetItem = item;
			BGToMenuLinker link = panel.AddComponent<BGToMenuLinker>();
			link.targetItem = item; link.gameMode = mode;
			GameObject bg = Obj(mode + "BG", fader.transform, null, typeof(tk2dSprite), typeof(BGFadeListener));
			entries.Add(new BGFader.BGEntry { targetObjectToFade = bg, listenerType = mode });
			if (mode != GameType.Classic) continue;
			MenuItemFocuser focuser = item.AddComponent<MenuItemFocuser>();
			focuser.childManager = grid; focuser.targetItem = item;
			item.AddComponent<ClassicButton>();
		}
		fader.entries = entries.ToArray();
		Obj("HelpButton", menu.transform, null, typeof(HelpButton));
		LeaderboardView view = Obj("Leaderboard", menu.transform).AddComponent<LeaderboardView>();   // adds its LeaderboardModel
		view.rungLabels = Enumerable.Range(0, 3).Select(i => Obj("Rung" + i, view.transform).AddComponent<UILabel>()).ToList();
		view.scoreLabels = Enumerable.Range(0, 3).Select(i => Obj("Score" + i, view.transform).AddComponent<UILabel>()).ToList();
		Obj("SocialGamingManager", null, "socialGamingManager", typeof(SocialGamingManager));
	}

	// The arena: the ship in the boundary, score keeping, the baddie spawner, the ball, combos, the Baron, game flow.
	static void BuildArena()
	{
		// The baddie, with its Spine animation data declared here as the skeleton's data file would.
		SkeletonDataAsset spine = new SkeletonDataAsset();
		Spine.SkeletonData data = spine.GetSkeletonData(false);
		data.AddBone("root");
		foreach (string skin in new[] { "default", "2left", "1left" }) data.AddSkin(skin);
		data.AddAnimation("spawn", 0.5f).AddEvent(0.45f, "spawnFinished");
		foreach (string anim in new[] { "idleColor", "dmg", "2leftIdle", "1leftIdle" }) data.AddAnimation(anim, anim == "dmg" ? 0.2f : 1f);
		GameObject pinBarrierPrefab = Prefab("PinBarrier");
		pinBarrierPrefab.AddComponent<SphereCollider>().enabled = false;   // on once spawned
		SkeletonAnimation skel = pinBarrierPrefab.AddComponent<SkeletonAnimation>();
		skel.skeletonDataAsset = spine;
		pinBarrierPrefab.AddComponent<BumperBaddieStateMachine>().skeletonAnim = skel;
		PinBarrier pin = pinBarrierPrefab.AddComponent<PinBarrier>();
		pin.normalDeathPrefab = Prefab("BaddieDeath"); pin.turnOnAfterSpawn = new List<MonoBehaviour>();
		Obj("Main Camera", null, "MainCamera", typeof(Camera), typeof(CameraShakeEffects), typeof(CameraWhiteFlash));
		WorldBoundary bounds = Obj("WorldBoundary", null, "worldBounds").AddComponent<WorldBoundary>();
		bounds.orthoSize = 5; bounds.topLetterBoxCutOff = 0; bounds.origin = new Vector3(-8.9f, 5, 0);   // x -8.9..8.9, y -5..5
		GameObject ship = Obj("Player", null, "Player");
		ship.AddComponent<SphereCollider>().isTrigger = true;
		PlayerControl pc = ship.AddComponent<PlayerControl>();
		pc.crashTime = 3; pc.endGameTargetPrefab = Prefab("RevivalTarget", typeof(RevivalTarget));
		pc.playeDeathPrefab = Prefab("PlayerDeath"); pc.smokePrefab = Prefab("Smoke"); pc.tiltTargetReticlePrefab = Prefab("TiltReticle");
		GameObject keeper = Obj("ScoreKeeper", null, "scoreKeeper");
		keeper.AddComponent<LeaderboardModel>().gameTypeLeaderboard = GameType.BrimstonePinball;
		keeper.AddComponent<ScoreData>().leaderboardToSubmitTo = GameLeaderboard.BrimstonePinball;
		keeper.AddComponent<PinballScoreKeeper>().pointPopOutPrefab = Prefab("PointPopOut", typeof(tk2dTextMesh), typeof(ScorePopOutCombiner));
		BarrierSpawner spawner = Obj("BarrierSpawner").AddComponent<BarrierSpawner>();
		spawner.topLeftMarker = Obj("TopLeft", spawner.transform); spawner.topLeftMarker.transform.position = new Vector3(-7, 4, 0);
		spawner.bottomRightMarker = Obj("BottomRight", spawner.transform); spawner.bottomRightMarker.transform.position = new Vector3(7, -4, 0);
		BarrierSpawner.BaddieGate gate = new BarrierSpawner.BaddieGate { baddies = new List<GameObject> { pinBarrierPrefab }, spawnInterval = 1, enemiesPerGate = 3 };
		spawner.gates = new List<BarrierSpawner.BaddieGate> { gate };
		GameObject ball = Obj("SoccerBall", null, "soccerball", typeof(SoccerBall));
		CapMovementController move = ball.AddComponent<CapMovementController>();
		move.velocity = new Vector3(6, 4, 0); move.radius = 0.5f;
		CapMovementPinballCollisionHelper walls = ball.AddComponent<CapMovementPinballCollisionHelper>();
		walls.wallBallTriggerCount = 3; walls.wallBallComboName = "Wall Ball";
		SoccerBallComboMonitor kills = ball.AddComponent<SoccerBallComboMonitor>();
		kills.killTimeGap = 2; kills.doubleKillName = "Double Kill"; kills.tripleKillName = "Triple Kill"; kills.multiKillName = "Multi Kill"; kills.superballName = "Superball";
		GameObject combos = Obj("Combos", null, null, typeof(ComboMonitor));
		combos.AddComponent<PainChainComboMonitor>().painchainComboName = "Pain Chain";
		combos.AddComponent<PerfectBaddieHitComboMonitor>().perfectComboName = "Perfect";
		BaronVoiceSystem baron = Obj("Baron").AddComponent<BaronVoiceSystem>();   // adds its AudioSource
		List<AudioClip> clips = Enumerable.Range(1, 3).Select(i => AudioClip.Create("taunt" + i, 44100, 1, 44100, false)).ToList();
		baron.startTaunts = baron.deathTaunts = baron.comboTaunts = baron.superballTaunts = baron.crowdTaunts = clips;
		Obj("GameFlow", null, "GameController", typeof(GameFlowControl));
		Obj("Spikes", null, null, typeof(KillPlayerCollider));
		Obj("SocialGamingManager", null, "socialGamingManager", typeof(SocialGamingManager));
	}
}
