/*
 * Covers leaderboards, the DLC store and restore flow, the news badge, the screen stack and scene
 * loading. StoreMenu extends the menu built by MenuTests with an upsell blade, a price, a lock and
 * the purchase listeners. LoadStoreMenu registers it as a scene, so a reload rebuilds it and
 * increments loads. The screen tests rely on a fixed z step of 0.5 between stacked screens and on
 * transition times measured in 0.05 s frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MetaTests : EngineTest
{
	/// <summary>
	/// Every store and restore test uses this one DLC identifier.
	/// </summary>
	static readonly string DLC = DLCConstants.DLC_BRIMSTONE;

	static GameObject Child(GameObject parent, string name) { return MenuTests.Child(parent, name); }

	/// <summary>
	/// Creates n child labels named Label0 to Label(n - 1), in order.
	/// </summary>
	static List<UILabel> Labels(GameObject g, int n)
	{
		return Enumerable.Range(0, n).Select(i => Child(g, "Label" + i).AddComponent<UILabel>()).ToList();
	}

	[Fact]
	public void LeaderboardShowsTheServiceScoresInRungsOnceLoaded()
	{
		Make("SGM", "socialGamingManager").AddComponent<SocialGamingManager>();
		Social.ReportScore(4200, SocialGamingManager.LEADERBOARD_CODERED, null);
		GameObject list = Make("List");
		list.AddComponent<WidgetBaseTransition>();
		// The loader is expected to show the list and deactivate itself once the model has its
		// data.
		LeaderboardLoaderHelper helper = Make("Loader").AddComponent<LeaderboardLoaderHelper>();
		helper.targetObject = list;
		GameObject board = Make("Board");
		board.SetActive(false);
		// The board is built inactive so that the model's mode is set before it wakes.
		LeaderboardModel model = helper.targetModel = board.AddComponent<LeaderboardModel>();
		model.gameTypeLeaderboard = GameType.CodeRed;
		LeaderboardView view = board.AddComponent<LeaderboardView>();
		view.rungLabels = Labels(board, 2);
		view.scoreLabels = Labels(board, 2);
		board.SetActive(true);
		Frames(2);
		Assert.True(list.activeSelf);
		Assert.False(helper.gameObject.activeSelf);
		// The rung text carries colour tags around the rank and the name. The second rung stays
		// empty because the board holds a single score.
		Assert.Equal("[FFCB1C]1. [FFFFFF]LocalPlayer", view.rungLabels[0].text);
		Assert.Equal("4200", view.scoreLabels[0].text);
		Assert.Equal("", view.rungLabels[1].text);
	}

	// The engine's frame: physics moves a body before FreezePosition/FreezeRotation hold it in LateUpdate,
	// and the service's answers come on a later frame, once every board that started has its list.
	[Fact]
	public void HeldBodiesStayPutAndBoardsStartedTogetherShowTheirOwnScores()
	{
		GameObject held = Make("Held");
		held.transform.position = new Vector3(-3, 2, 0);
		Rigidbody body = held.AddComponent<Rigidbody>();
		body.velocity = new Vector3(2, 0, 0);
		body.angularVelocity = new Vector3(0, 0, 3);
		held.AddComponent<FreezePosition>();
		held.AddComponent<FreezeRotation>();
		Make("SGM", "socialGamingManager").AddComponent<SocialGamingManager>();
		GameType[] modes = { GameType.Classic, GameType.CodeRed, GameType.BrimstonePinball };
		string[] boards = { SocialGamingManager.LEADERBOARD_CLASSIC, SocialGamingManager.LEADERBOARD_CODERED, SocialGamingManager.LEADERBOARD_BRIMSTONE_PINBALL };
		List<LeaderboardView> views = new List<LeaderboardView>();
		for (int i = 0; i < 3; i++)
		{
			// The boards hold 100, 200 and 300, in the order classic, code red, pinball.
			Social.ReportScore(100 * (i + 1), boards[i], null);
			GameObject board = Make(modes[i] + "Board");
			board.SetActive(false);
			board.AddComponent<LeaderboardModel>().gameTypeLeaderboard = modes[i];
			LeaderboardView view = board.AddComponent<LeaderboardView>();
			view.rungLabels = Labels(board, 1);
			view.scoreLabels = Labels(board, 1);
			views.Add(view);
		}
		foreach (LeaderboardView view in views) view.gameObject.SetActive(true);
		Frames(2);
		Assert.True(held.transform.position == new Vector3(-3, 2, 0) && held.transform.rotation == Quaternion.identity);
		Assert.Equal(new[] { "100", "200", "300" }, views.Select(v => v.scoreLabels[0].text));
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
	}

	[Fact]
	public void NextHigherScoreIsTheEntryAboveTheLocalPlayer()
	{
		Make("SGM", "socialGamingManager").AddComponent<SocialGamingManager>();
		LeaderboardModel model = MenuTests.Board(GameType.Classic);
		Frames(2);
		// An empty board gives no entry above the local player.
		Assert.Null(model.GetNextHighestScoreToLocalPlayer());
		Social.ReportScore(50, SocialGamingManager.LEADERBOARD_CLASSIC, null);
		model.ReloadData();
		Frames(1);
		Assert.Equal(50, model.GetNextHighestScoreToLocalPlayer().score);
		// On this platform the model is expected to load a fixed list. That list is empty right
		// after ReloadData and filled one frame later.
		Application.platform = RuntimePlatform.OSXEditor;
		model.ReloadData();
		Assert.Empty(model.GetInGameLeaderboardList());
		Frames(1);
		Assert.Equal("PlayerOne", model.GetNextHighestScoreToLocalPlayer().displayName);
		// The fixed list is expected to give 150000 as the next score above 100000, 1000000 above
		// 175000, and the local player's own entry above 2000000.
		Assert.Equal(150000, model.GetNextHighestScoreToLocalPlayer(100000).score);
		Assert.Equal(1000000, model.GetNextHighestScoreToLocalPlayer(175000).score);
		Assert.True(model.GetNextHighestScoreToLocalPlayer(2000000).isLocalPlayer);
	}

	// The menu scene with the store: the Brimstone item locked behind its upsell blade (buy button, price) and its lock.
	static void StoreMenu()
	{
		GameObject menu = MenuTests.Menu();
		MenuTests.Item(menu, "Classic", 0, GameType.Classic, false);
		GameObject item = MenuTests.Item(menu, "Brimstone", 300, GameType.BrimstonePinball, true);
		MenuItemListener panel = menu.transform.Find("BrimstonePanel").GetComponent<MenuItemListener>();
		// The Brimstone panel starts locked, so centring the item must not open it until the DLC
		// is owned.
		panel.dlcLocked = true;
		GameObject blade = Child(menu, "Upsell");
		blade.SetActive(false);
		blade.AddComponent<MenuItemListener>().targetItem = item;
		blade.AddComponent<WidgetBaseTransition>();
		blade.AddComponent<DLCBuyItem>().itemID = DLC;
		Child(blade, "Price").AddComponent<PriceLabeler>().itemID = DLC;
		GameObject lockSymbol = Child(item, "Lock");
		GameObject store = Make("Store");
		store.SetActive(false);
		// Each purchase entry links the DLC to the lock, the panel and the blade that the unlock
		// sequence changes after a purchase.
		store.AddComponent<DLCPurchaseListener>().items = new List<DLCPurchaseListener.DLCPurchaseFinishedData> {
			new DLCPurchaseListener.DLCPurchaseFinishedData { itemID = DLC, lockSymbol = lockSymbol, menuListenerToEnable = panel, upsellBladeToDelete = blade } };
		// The locker handles the already-owned case when the menu loads: it destroys the lock and
		// blade and enables the panel.
		DLCLocker locker = store.AddComponent<DLCLocker>();
		locker.itemID = DLC;
		locker.destroyOnUnlocked = new List<GameObject> { lockSymbol, blade };
		locker.enableOnUnlocked = new List<MenuItemListener> { panel };
		menu.SetActive(true);
		store.SetActive(true);
		Make("Play").AddComponent<BrimstonePinballButton>();
		Make("Restore").AddComponent<RestorePurchaseButton>();
	}

	/// <summary>
	/// Counts builds of the store menu scene. A restore is expected to reload it, taking the count
	/// from 1 to 2.
	/// </summary>
	int loads;

	void LoadStoreMenu()
	{
		// The registered scene increments loads on every build, including reloads.
		EngineHost.RegisterScene("UI_MainMenu", () => { loads++; StoreMenu(); });
		Application.LoadLevel("UI_MainMenu");
		Frames(1);
	}

	static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }

	static void CentreBrimstone() { Click("Brimstone"); Frames(2); }

	[Fact]
	public void PurchasePlaysTheUnlockSequenceAndRestoreReloadsTheMenuUnlocked()
	{
		Make("StartUp").AddComponent<GameStartUp>();
		Frames(1);
		LoadStoreMenu();
		CameraWhiteFlash flash = Make("Cam", "MainCamera").AddComponent<CameraWhiteFlash>();
		flash.gameObject.AddComponent<Camera>();
		CentreBrimstone();
		GameObject blade = GameObject.Find("Upsell"), lockSymbol = GameObject.Find("Lock");
		// The price label is expected to read "$0.99" for the DLC.
		Assert.Equal("$0.99", GameObject.Find("Price").GetComponent<TextMesh>().text);
		UIState.Instance.LevelToLoad = "";
		Click("Upsell");
		// Before the purchase, neither the upsell click nor the play button may open the panel or
		// pick a level.
		Click("Play");
		Frames(2);
		Assert.Null(GameObject.Find("BrimstonePanel"));
		Assert.Equal("", UIState.Instance.LevelToLoad);
		Unibiller.RecordTestPurchase(DLC);
		// Recording the purchase starts the flash and posts the sound event at once, before any
		// frame.
		Assert.Equal(1f, flash.currentAlpha);
		Assert.Contains(Fabric.EventManager.Instance.Posted, e => e.eventName == "common/revival_target_enter_stage");
		Frames(2);
		Assert.NotNull(GameObject.Find("BrimstonePanel"));
		// Two frames later the panel is open, the blade is destroyed and the lock is shrinking.
		// Twenty more frames, 1 s, see the lock destroyed.
		Assert.True(blade == null && lockSymbol.transform.localScale.x < 1f);
		Frames(20);
		Assert.True(lockSymbol == null);
		Click("Play");
		Assert.Equal("BrimstonePinball", UIState.Instance.LevelToLoad);
		Click("Restore");
		Frames(1);
		// The restore reloads the menu scene, and the rebuilt menu has no lock because the DLC is
		// owned.
		Assert.Equal(2, loads);
		Assert.Null(GameObject.Find("Lock"));
		CentreBrimstone();
		Assert.NotNull(GameObject.Find("BrimstonePanel"));
		Assert.Null(GameObject.Find("Upsell"));
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Error"));
	}

	[Fact]
	public void UnpaidRestoreReloadsTheMenuStillLocked()
	{
		// Without a recorded purchase, the restore still reloads the menu, but the item stays
		// locked.
		Make("IAP").AddComponent<UnibillerTestharness>();
		LoadStoreMenu();
		Click("Restore");
		Frames(1);
		Assert.Equal(2, loads);
		CentreBrimstone();
		Assert.Null(GameObject.Find("BrimstonePanel"));
		Assert.NotNull(GameObject.Find("Upsell"));
	}

	// The store hands over a restored purchase before reporting the restore done: no unlock sequence, the reloaded menu is unlocked.
	[Fact]
	public void RestoredPurchaseSkipsTheUnlockSequenceAndUnlocksAtReload()
	{
		// The purchase is recorded from inside the restore callback, so the unlock sequence and
		// its sound never run.
		Unibiller.onTransactionsRestored += ok => Unibiller.RecordTestPurchase(DLC);
		Make("IAP").AddComponent<UnibillerTestharness>();
		LoadStoreMenu();
		Click("Restore");
		Frames(1);
		Assert.Empty(Fabric.EventManager.Instance.Posted);
		CentreBrimstone();
		Assert.NotNull(GameObject.Find("BrimstonePanel"));
	}

	/// <summary>
	/// The feed file is deleted after two frames, by which time the loader is expected to have read
	/// it. The badge child is inactive until there is unread news.
	/// </summary>
	static GameObject News(string feed)
	{
		GameObject g = Make("News");
		g.AddComponent<RSSLoader>().feedURL = feed;
		NewsCounter counter = g.AddComponent<NewsCounter>();
		counter.goToBlogOnClick = true;
		counter.newsBubble = Child(g, "Bubble");
		counter.newsBubble.AddComponent<WidgetBaseTransition>();
		Child(counter.newsBubble, "Count").AddComponent<UILabel>();
		counter.newsBubble.SetActive(false);
		Frames(2);
		File.Delete(new System.Uri(feed).LocalPath);
		return g;
	}

	static string Feed(params int[] days)
	{
		string path = Path.Combine(Path.GetTempPath(), "meta_feed_" + System.Guid.NewGuid() + ".xml");
		// Writes one titled item for each given day number. The test relies only on the count and
		// on which days are new.
		File.WriteAllText(path, "<rss><channel>" + string.Concat(days.Select(d => "<item><title>Post</title><pubDate>" + new System.DateTime(2024, 1, d).ToString("R") + "</pubDate></item>")) + "</channel></rss>");
		return new System.Uri(path).AbsoluteUri;
	}

	/// <summary>
	/// Returns null when the bubble is inactive or gone, which the test reads as no badge.
	/// </summary>
	static UILabel Badge() { GameObject b = GameObject.Find("Bubble"); return b == null ? null : b.GetComponentInChildren<UILabel>(); }

	[Fact]
	public void NewsBadgeCountsUnreadPostsAndAClickMarksThemReadAndOpensTheBlog()
	{
		GameObject news = News(Feed(1, 2));
		// Two posts are unread on the first load.
		Assert.Equal("2", Badge().text);
		news.SendMessage("OnClick");
		// The click hides the bubble at once and opens the counter's blog URL.
		Assert.Null(Badge());
		Assert.Equal(news.GetComponent<NewsCounter>().blogURL, Application.lastOpenedURL);
		Object.DestroyImmediate(news);
		news = News(Feed(1, 2));
		// The same feed loaded again shows no badge, so the read state outlives the destroyed
		// counter.
		Assert.Null(Badge());
		Object.DestroyImmediate(news);
		News(Feed(1, 2, 3));
		// One more post than before gives a count of 1.
		Assert.Equal("1", Badge().text);
	}

	[Fact]
	public void CoveredScreenGoesOffAndComesBackWhenTheTopScreenDismissesItself()
	{
		GameObject main = MenuTests.Prefab("UI_Main");
		GameObject widget = Child(main, "Widget");
		widget.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 100, 100);
		widget.AddComponent<HoldUIPanelClipping>();
		WidgetAlphaTransition fade = widget.AddComponent<WidgetAlphaTransition>();
		fade.transitionInEnabled = fade.transitionOutEnabled = true;
		// The widget fades from alpha 0 in over 0.5 s and out to 0 over 0.5 s.
		fade.alphaInStart = fade.alphaOutEnd = 0;
		fade.alphaInTime = fade.alphaOutTime = 0.5f;
		GameObject toast = MenuTests.Prefab("UI_Toast");
		toast.AddComponent<TimedDismiss>().delay = 1f;
		toast.AddComponent<UIScreenShakeTransition>().amount = 1;
		toast.GetComponent<UIScreenShakeTransition>().time = 0.5f;
		GameObject cam = Make("Cam");
		cam.layer = LayerMask.NameToLayer("2D UI");
		cam.AddComponent<CameraShakeEffects>();
		GameScreen a = ScreenManager.instance.AddScreen("UI_Main").GetComponent<GameScreen>();
		UIPanel panel = a.GetComponentInChildren<UIPanel>();
		Frames(2);
		// After 0.1 s the fade-in is still below half.
		Assert.True(panel.alpha < 0.5f);
		Frames(12);
		Assert.Equal(ScreenState.Active, a.State);
		Assert.Equal(1f, panel.alpha);
		GameScreen t = ScreenManager.instance.AddScreen("UI_Toast").GetComponent<GameScreen>();
		Frames(2);
		Assert.NotEqual(Vector3.zero, cam.transform.position);
		Frames(12);
		// Once the toast's transition ends, the covered main screen is deactivated and the camera
		// shake has stopped.
		Assert.False(a.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, cam.transform.position);
		// The clip range is cleared while the screen is hidden. HoldUIPanelClipping is expected to
		// put back the saved 0, 0, 100, 100.
		panel.clipRange = Vector4.zero;
		Frames(12);
		Assert.Equal(ScreenState.Dead, t.State);
		// The toast dismisses itself after its 1 s delay. Once dead, it compares equal to null and
		// the main screen is active again.
		Assert.True(t == null && a.gameObject.activeSelf);
		Assert.Equal(new Vector4(0, 0, 100, 100), panel.clipRange);
		Frames(12);
		Assert.Equal(ScreenState.Active, a.State);
		Assert.Equal(1f, panel.alpha);
	}

	static GameScreen Add(string name) { return ScreenManager.instance.AddScreen(name).GetComponent<GameScreen>(); }

	static float Z(GameScreen s) { return s.transform.position.z; }

	[Fact]
	public void FullScreensCoverThoseBelowAndUncoverThemOnlyWhenNoFullScreenStaysAbove()
	{
		MenuTests.Prefab("Full");
		MenuTests.Prefab("Pop", true);
		GameScreen x = Add("Full"), a = Add("Full"), p = Add("Pop");
		Assert.False(a.isCovered);
		GameScreen b = Add("Full"), c = Add("Full");
		// Each new screen sits 0.5 below the one beneath it, so five screens give 0, -0.5, -1,
		// -1.5 and -2.
		Assert.Equal(new[] { 0f, -0.5f, -1f, -1.5f, -2f }, new[] { x, a, p, b, c }.Select(Z));
		Assert.True(a.isCovered && p.isCovered && b.isCovered);
		ScreenManager.instance.RemoveScreen(b.gameObject, true);
		Assert.True(a.isCovered && p.isCovered);
		ScreenManager.instance.RemoveScreen(c.gameObject, true);
		// With b and c gone, no full screen lies above a or the pop-up, so both are uncovered and
		// a transitions back on. x stays covered by a.
		Assert.False(a.isCovered || p.isCovered);
		Assert.True(x.isCovered);
		Assert.Equal(ScreenState.TransOn, a.State);
		// The new screen goes 0.5 below the topmost remaining one, the pop-up at -1, so it lands
		// at -1.5.
		Assert.Equal(-1.5f, Z(Add("Full")));
	}

	[Fact]
	public void PoppedScreenDiesAfterItsOutTransitionAndTheCoveredOneComesBack()
	{
		MenuTests.Prefab("Full");
		GameObject slow = MenuTests.Prefab("Slow");
		slow.AddComponent<UIPanel>();
		WidgetAlphaTransition fade = slow.AddComponent<WidgetAlphaTransition>();
		fade.transitionOutEnabled = true;
		fade.alphaOutTime = 0.5f;
		GameScreen a = Add("Full"), b = Add("Slow"), exiting = null;
		Messenger<GameScreen>.AddListener("exitingGameScreen", s => exiting = s);
		Frames(2);
		ScreenManager.instance.PopScreen();
		// PopScreen announces the top screen through "exitingGameScreen" before it leaves.
		Assert.Same(b, exiting);
		b.SetState(ScreenState.TransOn);
		// A state change to TransOn during the exit is ignored, and the screen keeps transitioning
		// off.
		Assert.Equal(ScreenState.TransOff, b.State);
		Assert.False(a.isCovered);
		Frames(6);
		Assert.True(b != null);
		// With a 0.5 s fade the screen still exists at 0.3 s and is dead by 0.6 s.
		Frames(6);
		Assert.Equal(ScreenState.Dead, b.State);
		Assert.True(b == null);
		Assert.Equal(ScreenState.Active, a.State);
		// Only a remains at 0, so the next screen goes to -0.5.
		Assert.Equal(-0.5f, Z(Add("Full")));
	}

	[Fact]
	public void RemovingAllScreensAndAddingOneAfterADelay()
	{
		MenuTests.Prefab("Full");
		GameScreen a = Add("Full"), b = Add("Full"), c = Add("Full");
		ScreenManager.instance.RemoveAllScreensExcept(b.gameObject);
		// Every screen other than b is destroyed at once.
		Assert.True(a == null && c == null && b != null);
		GameScreen d = Add("Full");
		// d goes 0.5 below b's -0.5, giving -1, even though a and c are gone.
		Assert.Equal(-1f, Z(d));
		ScreenManager.instance.RemoveAllScreens(true);
		// The removal only starts the exits, and the screens are gone two frames later.
		Assert.True(d.IsExiting);
		Frames(2);
		Assert.True(b == null && d == null);
		// Paused game: a delayed screen comes on after the delay in real time.
		Time.timeScale = 0;
		// An unregistered screen name returns null even with a delay.
		Assert.Null(ScreenManager.instance.AddScreen("Missing", 0.5f));
		GameObject e = ScreenManager.instance.AddScreen("Full", 0.5f);
		Frames(8);
		Assert.False(e.activeSelf);
		Frames(4);
		// With time scale 0, the delayed screen still appears between 0.4 s and 0.6 s of frames.
		Assert.True(e.activeSelf);
	}

	static GameObject OptionBox(GameType mode)
	{
		LeaderboardModel model = MenuTests.Board(mode);
		GameObject g = Make("Box");
		g.SetActive(false);
		// The checkbox starts unchecked, so any checked state can only come from the saved
		// preference.
		g.AddComponent<UICheckbox>().startsChecked = false;
		// Pinball uses the hard-mode box, and the other modes use the old-school box.
		if (mode == GameType.BrimstonePinball)
		{
			HardModeCheckBox h = g.AddComponent<HardModeCheckBox>();
			h.gameType = mode;
			h.model = model;
		}
		else
		{
			OldSchoolCheckBox o = g.AddComponent<OldSchoolCheckBox>();
			o.gameType = mode;
			o.model = model;
		}
		g.SetActive(true);
		Frames(1);
		return g;
	}

	// A box saves its mode's preference; a new box (the menu shown again) starts from it without reopening the explanation.
	[Theory]
	[InlineData(GameType.Classic, "CLOLD")]
	[InlineData(GameType.CodeRed, "CROLD")]
	[InlineData(GameType.BrimstonePinball, "PHARD")]
	public void OptionBoxesRoundTripTheirPreference(GameType mode, string key)
	{
		MenuTests.Prefab("UI_OldSchool", true);
		GameObject box = OptionBox(mode);
		Assert.False(box.GetComponent<UICheckbox>().isChecked);
		box.SendMessage("OnClick");
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		// Counts the screens after the first click opened the explanation, so that the second box
		// can be checked against it.
		int screens = Object.FindObjectsOfType<GameScreen>().Length;
		Object.DestroyImmediate(box);
		box = OptionBox(mode);
		Assert.True(box.GetComponent<UICheckbox>().isChecked);
		Assert.Equal(screens, Object.FindObjectsOfType<GameScreen>().Length);
		box.SendMessage("OnClick");
		Assert.Equal(0, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void StartUpLoadsTheMenuAndLevelsLoadThroughTheEmptyLoadingScene()
	{
		List<string> loaded = new List<string>();
		MenuTests.Prefab("HUD");
		MenuTests.Prefab("LoadingPrefab");
		// Each registered scene records its name, adds the HUD screen and then runs its own
		// builder.
		System.Action<string, System.Action> scene = (name, build) => EngineHost.RegisterScene(name, () => { loaded.Add(name); ScreenManager.instance.AddScreen("HUD"); build(); });
		scene("UI_MainMenu", () => Make("Menu").AddComponent<MainMenuLogic>());
		scene("Tutorial", () => Make("Tutorial").AddComponent<LoadClassicOnDelay>().delay = 1f);
		scene("Classic_oldschool", () => Make("Game").AddComponent<QuickReset>());
		scene("BrimstoneSoccer_pinsoccer", () => { });
		// The empty loading scene records "Empty" and adds a SceneLoader, which is expected to
		// load the level that was asked for.
		EngineHost.RegisterScene("EmptyLoadingScene", () => { loaded.Add("Empty"); Make("Loader").AddComponent<SceneLoader>(); });
		PlayerPrefs.SetFloat("SETTING_TILT", 0.8f);
		Preferences.SetClassicOldSchool(true);
		GameObject first = Make("First");
		first.AddComponent<GameStartUp>();
		first.AddComponent<LoadScreenLogic>();
		Frames(2);
		Assert.True(GameStartUp.IAP_ENABLED);
		// Start-up is expected to enable purchases and expose the stored tilt setting of 0.8.
		Assert.Equal(0.8f, TiltSensitivitySetting.GetTiltSetting());
		Assert.True(MenuTests.Logged("view_MainMenu"));
		LoadScreenLogic.LoadLevel("Tutorial");
		// LoadLevel shows the loading screen at once, before any frame.
		Assert.NotNull(MenuTests.Shown("LoadingPrefab"));
		Frames(10);
		// The level arrives by way of the empty loading scene.
		Assert.Equal(new[] { "UI_MainMenu", "Empty", "Tutorial" }, loaded);
		Frames(30);
		Messenger.Invoke("PlayerCrashedAndBurned");
		Frames(10);
		// The tutorial's 1 s delay leads to the old-school classic level, because that preference
		// is set. The crash message then leads to the last scene. Every load passes through the
		// empty scene first.
		Assert.Equal(new[] { "UI_MainMenu", "Empty", "Tutorial", "Empty", "Classic_oldschool", "Empty", "BrimstoneSoccer_pinsoccer" }, loaded);
	}
}
