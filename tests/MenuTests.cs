/*
 * Drives the main menu and mode-selection UI: the carousel, its jewels, panels and backgrounds,
 * the mode buttons, help and the mode option checkboxes. The internal helpers build the menu scene
 * piece by piece and are reused by MetaTests. Menu creates the inactive root, Item adds each
 * carousel entry and its linked objects, and the test then activates the root. Results are read
 * through GameObject.Find, which sees only active objects, and through the EngineHost log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// The local position is set after parenting, so x is measured from the parent.
	/// </summary>
	internal static GameObject Child(GameObject parent, string name, float x = 0)
	{
		GameObject g = Make(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, 0, 0);
		return g;
	}

	/// <summary>
	/// The prefab is registered under "GameUI/" plus its name, and AddScreen is later called with
	/// the bare name. isPopUp marks screens that, as the covering tests show, do not cover those
	/// below them.
	/// </summary>
	internal static GameObject Prefab(string name, bool popUp = false)
	{
		GameObject p = EngineHost.CreatePrefab(name);
		p.AddComponent<GameScreen>().isPopUp = popUp;
		EngineHost.RegisterPrefab("GameUI/" + name, p);
		return p;
	}

	/// <summary>
	/// An instantiated prefab carries the "(Clone)" suffix. Null here means the screen is not shown
	/// or is inactive.
	/// </summary>
	internal static GameObject Shown(string screen) { return GameObject.Find(screen + "(Clone)"); }

	/// <summary>
	/// Analytics events are observed only as lines in the engine log.
	/// </summary>
	internal static bool Logged(string evt) { return EngineHost.Log.Contains("Analytics event: " + evt); }

	// The menu scene: MainMenuLogic, the carousel (UICenterOnChildCircle) with its emitter, and the background fader.
	// Built inactive: it wakes once its items are in, and before the rest of the scene.
	internal static GameObject Menu()
	{
		GameObject menu = Make("Menu");
		menu.SetActive(false);
		menu.AddComponent<MainMenuLogic>();
		// The entries start as an empty array so that each Item call can append to it.
		menu.AddComponent<BGFader>().entries = new BGFader.BGEntry[0];
		UICenterOnChildCircle grid = Child(menu, "Grid").AddComponent<UICenterOnChildCircle>();
		Child(menu, "Emitter").AddComponent<MenuItemEmitter>().childManager = grid;
		return menu;
	}

	// A carousel item with its jewel, its panel and background link (inactive, set up by MainMenuLogic) and its background.
	internal static GameObject Item(GameObject menu, string name, float x, GameType mode, bool dim)
	{
		// true includes inactive children, which is needed because the menu is still inactive
		// while items are added.
		UICenterOnChildCircle grid = menu.GetComponentsInChildren<UICenterOnChildCircle>(true)[0];
		GameObject item = Child(grid.gameObject, name, x);
		MenuItemFocuser focuser = item.AddComponent<MenuItemFocuser>();
		focuser.childManager = grid;
		focuser.targetItem = item;
		JewelDimmer j = Child(item, name + "Jewel").AddComponent<JewelDimmer>();
		j.targetItem = item; j.startDimmed = dim; j.dimTint = Color.black; j.undimTint = Color.white;
		j.gameObject.AddComponent<JewelFocuser>().childManager = grid;
		GameObject panel = Child(menu, name + "Panel");
		panel.SetActive(false);
		panel.AddComponent<MenuItemListener>().targetItem = item;
		panel.AddComponent<WidgetBaseTransition>();
		BGToMenuLinker link = Child(panel, "Link").AddComponent<BGToMenuLinker>();
		link.targetItem = item; link.gameMode = mode;
		GameObject bg = Make(name + "BG");
		bg.AddComponent<BGFadeListener>();
		bg.AddComponent<tk2dSprite>();
		BGFader fader = menu.GetComponent<BGFader>();
		// Append builds a new array each time, so the entries end in the order the items were
		// added.
		fader.entries = fader.entries.Append(new BGFader.BGEntry { targetObjectToFade = bg, listenerType = mode }).ToArray();
		return item;
	}

	static Color Tint(string item) { return GameObject.Find(item + "Jewel").GetComponent<UISprite>().color; }

	static float Alpha(string item) { return GameObject.Find(item + "BG").GetComponent<tk2dSprite>().color.a; }

	/// <summary>
	/// GameObject.Find skips inactive objects, so a panel counts as open only while it is active.
	/// </summary>
	static bool Open(string item) { return GameObject.Find(item + "Panel") != null; }

	[Fact]
	public void CentredItemShowsItsPanelLightsItsJewelAndFadesInItsBackground()
	{
		GameObject menu = Menu();
		GameObject classic = Item(menu, "Classic", 0, GameType.Classic, false);
		GameObject codeRed = Item(menu, "CodeRed", 300, GameType.CodeRed, true);
		menu.SetActive(true);
		// Twelve frames of 0.05 s, 0.6 s in all, let the carousel settle on the item at x 0.
		Frames(12);
		Assert.True(Open("Classic") && !Open("CodeRed"));
		Assert.Equal(Color.black, Tint("CodeRed"));
		// The backgrounds are only ever Found when active, so null means this background is
		// hidden.
		Assert.Null(GameObject.Find("CodeRedBG"));
		// Clicking an item centres it, and that moves the open panel, the lit jewel and the
		// faded-in background to it.
		codeRed.SendMessage("OnClick");
		Frames(12);
		Assert.True(Open("CodeRed") && !Open("Classic"));
		Assert.Equal(Color.white, Tint("CodeRed"));
		Assert.Equal(Color.black, Tint("Classic"));
		Assert.Equal(1f, Alpha("CodeRed"));
		Assert.Null(GameObject.Find("ClassicBG"));
		GameObject.Find("ClassicJewel").SendMessage("OnClick");
		Frames(12);
		Assert.True(Open("Classic") && !Open("CodeRed"));
		Assert.Equal(1f, Alpha("Classic"));
		// Away and back before the panel's and the background's out transitions end: both stay.
		codeRed.SendMessage("OnClick");
		// Only 0.1 s passes before the test switches back, which is less than the time the out
		// transitions need.
		Frames(2);
		classic.SendMessage("OnClick");
		Frames(12);
		Assert.True(Open("Classic") && !Open("CodeRed"));
		Assert.Equal(1f, Alpha("Classic"));
		// A panel set up after the change hears the item again when asked.
		GameObject late = Child(menu, "LatePanel");
		late.SetActive(false);
		late.AddComponent<MenuItemListener>().targetItem = classic;
		// SetupEvents is called by hand on the inactive panel. The re-emit message then activates
		// it, because its item is the centred one.
		late.GetComponent<MenuItemListener>().SetupEvents();
		Messenger.Invoke("ReemittChangeItem");
		Assert.True(late.activeSelf);
	}

	// A leaderboard model whose mode is set before it wakes, as in a scene.
	internal static LeaderboardModel Board(GameType mode)
	{
		GameObject g = Make(mode + "Board");
		g.SetActive(false);
		LeaderboardModel m = g.AddComponent<LeaderboardModel>();
		// The mode has to be set before the object is activated, because the model reads it when
		// it wakes.
		m.gameTypeLeaderboard = mode;
		g.SetActive(true);
		return m;
	}

	static string Pick<T>() where T : ButtonBase
	{
		// The level is cleared first so that a value left from an earlier click cannot pass the
		// check.
		UIState.Instance.LevelToLoad = "";
		Make(typeof(T).Name).AddComponent<T>().SendMessage("OnClick");
		return UIState.Instance.LevelToLoad;
	}

	[Fact]
	public void ModeButtonsPickTheLevelAndOpenTheNextScreenAfterTheDelay()
	{
		Prefab("UI_AssumeThePosition");
		// Without "tutcomplete" the classic button picks the tutorial.
		Assert.Equal("Tutorial", Pick<ClassicButton>());
		Frames(8);
		Assert.Null(Shown("UI_AssumeThePosition"));
		// The screen is still absent after 0.4 s and present after 0.6 s, so the button's delay
		// lies between the two.
		Frames(4);
		Assert.NotNull(Shown("UI_AssumeThePosition"));
		Assert.True(Logged("selected_classic"));
		PlayerPrefs.SetInt("tutcomplete", 1);
		Assert.Equal("Classic", Pick<ClassicButton>());
		Preferences.SetClassicOldSchool(true);
		Preferences.SetCodeRedOldSchool(true);
		// With the old-school preferences set, each button picks its "_oldschool" level, and the
		// analytics event names follow.
		Assert.Equal("Classic_oldschool", Pick<ClassicButton>());
		Assert.Equal("CodeRed_oldschool", Pick<CodeRedButton>());
		Assert.True(Logged("selected_classic_oldschool") && Logged("selected_codered_oldschool"));
		Assert.False(Logged("selected_codered"));
		Unibiller.Initialise();
		// The pinball button picks its level only once the DLC is recorded as bought.
		Unibiller.RecordTestPurchase(DLCConstants.DLC_BRIMSTONE);
		Assert.Equal("BrimstonePinball", Pick<BrimstonePinballButton>());
		Preferences.SetPinballHardMode(true);
		Assert.Equal("BrimstonePinball_hard", Pick<BrimstonePinballButton>());
		Assert.True(Logged("selected_brimstonepinball_hard"));
		// A button whose jewel is dimmed (its item is not centred) does nothing.
		GameObject dimmed = Make("Dimmed");
		Child(dimmed, "Jewel").AddComponent<JewelDimmer>().startDimmed = true;
		dimmed.AddComponent<ClassicButton>();
		// One frame lets the dimmer apply startDimmed before the click.
		Frames(1);
		UIState.Instance.LevelToLoad = "";
		dimmed.SendMessage("OnClick");
		Assert.Equal("", UIState.Instance.LevelToLoad);
	}

	[Fact]
	public void HelpOpensTheScreenForTheModeInPlayAndUnlocksSeekHelp()
	{
		Prefab("UI_HelpScreen");
		Prefab("UI_HelpScreenBrimstone");
		GameObject keeper = Make("Score", "scoreKeeper");
		keeper.SetActive(false);
		// The keeper is built inactive so that its mode, pinball, is set before the models wake.
		keeper.AddComponent<LeaderboardModel>().gameTypeLeaderboard = GameType.BrimstonePinball;
		keeper.AddComponent<ScoreData>();
		keeper.SetActive(true);
		GameObject help = Make("Help");
		help.AddComponent<HelpButton>().SendMessage("OnClick");
		Frames(1);
		Assert.NotNull(Shown("UI_HelpScreenBrimstone"));
		Assert.Null(Shown("UI_HelpScreen"));
		IAchievement[] got = null;
		// The achievements arrive through a callback, so a frame is stepped before got is read.
		Social.LoadAchievements(a => got = a);
		Frames(1);
		Assert.Contains(got, a => a.id == SocialGamingManager.AWARD_SEEK_HELP && a.completed);
		// DestroyImmediate removes the keeper at once, and the next click falls back to the plain
		// help screen.
		Object.DestroyImmediate(keeper);
		help.SendMessage("OnClick");
		Frames(1);
		Assert.NotNull(Shown("UI_HelpScreen"));
	}

	[Fact]
	public void ModeOptionsSaveThePreferenceAndReloadTheMatchingBoard()
	{
		Prefab("UI_OldSchool", true);
		Make("SGM", "socialGamingManager").AddComponent<SocialGamingManager>();
		// These scores go to the old-school classic board and the hard pinball board, and each
		// model is expected to show one only while its option is on.
		Social.ReportScore(777, SocialGamingManager.LEADERBOARD_CLASSIC_OLDSCHOOL, null);
		Social.ReportScore(888, SocialGamingManager.LEADERBOARD_BRIMSTONE_PINBALL_HARD, null);
		LeaderboardModel classic = Board(GameType.Classic), pinball = Board(GameType.BrimstonePinball);
		GameObject old = Make("OldSchool");
		old.AddComponent<UICheckbox>();
		old.AddComponent<OldSchoolCheckBox>().model = classic;
		GameObject hard = Make("Hard");
		hard.SetActive(false);
		hard.AddComponent<UICheckbox>();
		HardModeCheckBox h = hard.AddComponent<HardModeCheckBox>();
		h.model = pinball;
		h.gameType = GameType.BrimstonePinball;
		hard.SetActive(true);
		Frames(2);
		// With the options still off, the classic model reads the plain board, which has no score.
		Assert.Empty(classic.GetInGameLeaderboardList());
		old.SendMessage("OnClick");
		hard.SendMessage("OnClick");
		Assert.True(Preferences.IsClassicOldSchool() && Preferences.IsPinballHardMode());
		Frames(1);
		// After the clicks and one frame, each model reloads from the board that matches its new
		// option.
		Assert.Equal(777, classic.GetInGameLeaderboardList()[0].score);
		Assert.Equal(888, pinball.GetInGameLeaderboardList()[0].score);
		Assert.NotNull(Shown("UI_OldSchool"));
		old.SendMessage("OnClick");
		Frames(1);
		Assert.False(Preferences.IsClassicOldSchool());
		Assert.Empty(classic.GetInGameLeaderboardList());
		// The explanation pop-up opens on the first tick only, so exactly one screen exists.
		Assert.Single(Object.FindObjectsOfType<GameScreen>());
	}
}
