/*
 * Exercises scoring, leaderboard targets, awards, pausing and freezing by driving the components
 * through Messenger broadcasts, direct calls and frame steps, then asserting on state, heard
 * messages, PlayerPrefs and the Social results. Small static helpers build the score keeper,
 * record broadcasts, read unlocked achievements and summarise pop-outs, and every test is built
 * from these plus the EngineTest base. Several tests check values captured mid-run and assert them
 * only after releasing a pause or freeze, so the order of steps inside each test matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Fabric;

public class ScoreTests : EngineTest
{
	/// <summary>
	/// Puts LeaderboardModel and ScoreData on the same keeper object and hands back the ScoreData
	/// for direct assertions.
	/// </summary>
	static ScoreData Keeper()
	{
		GameObject keeper = Make("keeper", "scoreKeeper");
		keeper.AddComponent<LeaderboardModel>();
		return keeper.AddComponent<ScoreData>();
	}

	/// <summary>
	/// Subscribes the list's Add method, so every broadcast of the message is kept in arrival
	/// order; the listener is never removed.
	/// </summary>
	static List<string> Heard(string message)
	{
		List<string> heard = new List<string>();
		Messenger<string>.AddListener(message, heard.Add);
		return heard;
	}

	static string[] Unlocked()
	{
		// Stays null unless the LoadAchievements callback runs, so the frame step has to come
		// before the return for a caller to see anything.
		string[] ids = null;
		Social.LoadAchievements(a => ids = a.Where(x => x.completed).Select(x => x.id).ToArray());
		Frames(1);
		return ids;
	}

	static void Pop(int points, float x)
	{
		Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, points, new Vector3(x, 1, 0));
		Frames(1);
	}

	static string[] PopOuts()
	{
		// Each pop-out becomes "x:text:last text"; GetComponentsInChildren includes the object
		// itself first, so Last() picks the child shadow's mesh.
		return Object.FindObjectsOfType<ScorePopOutCombiner>().Select(c => c.transform.position.x + ":" + c.GetComponent<tk2dTextMesh>().text
			+ ":" + c.GetComponentsInChildren<tk2dTextMesh>().Last().text).ToArray();
	}

	// The sample board (editor platform) puts PlayerOne's 1,000,000 just above the local player.
	[Fact]
	public void PointsTimesComboPopOutAndBeatTheNeighbourIntoTheFinalScore()
	{
		Application.platform = RuntimePlatform.OSXEditor;
		ScoreData score = Keeper();
		Make("flow", "GameController").AddComponent<GameFlowControl>();
		GameObject pop = EngineHost.CreatePrefab("pop");
		pop.AddComponent<tk2dTextMesh>();
		pop.AddComponent<ScorePopOutCombiner>();
		GameObject shadow = new GameObject("shadow");
		shadow.transform.parent = pop.transform;
		shadow.AddComponent<tk2dTextMesh>();
		Make("pinball").AddComponent<PinballScoreKeeper>().pointPopOutPrefab = pop;
		List<string> highscores = Heard("highscore"), names = Heard("setHighScoreName");
		int final = 0;
		Messenger<int>.AddListener("scoredata_finalscore", s => final = s);
		Frames(2);
		// Two frames let the board load; the sample board's neighbour above the player sets the
		// target shown before any scoring.
		Assert.Equal("1,000,000", highscores.Last());
		Assert.Equal("PlayerOne", names.Last());
		// Combo starts at 1 (see ComboMultipliesEveryLaterPoint), so adding 3 makes it 4: (200 +
		// 50 + 10) × 4 = 1040.
		Messenger<int>.Invoke("scoredata_addCombo", 3);
		Pop(200, 1);
		Pop(50, 2);
		Pop(10, 9);
		Assert.Equal(1040, score.score);
		// Pops at x 1 and 2 merge into one pop-out at x 2, newest line first, while x 9 stays
		// separate; the text shows raw points, not combo-multiplied ones.
		Assert.Equal(new[] { "2:50\n200:50\n200", "9:10:10" }, PopOuts().OrderBy(s => s));
		// Also multiplied by the combo: 250000 × 4 = 1,000,000, and 1040 + 1,000,000 = 1,001,040
		// passes PlayerOne, so the local score becomes the shown highscore.
		Messenger<int>.Invoke(PinballScoreKeeper.SCORE_ADD_NO_POP, 250000);
		Assert.Equal(1001040, score.score);
		Assert.Equal("1,001,040", highscores.Last());
		Assert.Equal(1001040, PlayerPrefs.GetInt("highscoreClassic"));
		Assert.Single(EventManager.Instance.Posted, e => e.eventName == "ui/new_highscore");
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().EndGame();
		Assert.Equal(1001040, final);
		long reported = 0;
		Social.LoadScores(SocialGamingManager.LEADERBOARD_CLASSIC, s => reported = s[0].value);
		Frames(1);
		Assert.Equal(1001040, reported);
		Assert.Subset(new HashSet<string>(Unlocked()), new HashSet<string> { "MortScoreOneMil", "HoardScoreSevenFigures", "DamnshamefulScoreThreshhold" });
	}

	// The loaded board sets the target: the entry above the local player, the local score at the top, 0 with no entry.
	[Theory]
	[InlineData("sample", 1000000, 1000000)]
	[InlineData("top", 300, 400)]
	[InlineData("empty", 0, 400)]
	[InlineData("offline", 500, 500)]
	public void HighScoreTargetsTheLeaderboardNeighbour(string board, int loaded, int afterScoring)
	{
		// Stored local best of 500. "top" reports 300 so the player leads, "empty" has the manager
		// with no entries, and "offline" has no manager at all.
		PlayerPrefs.SetInt("highscoreClassic", 500);
		if (board == "sample") Application.platform = RuntimePlatform.OSXEditor;
		if (board == "top") Social.ReportScore(300, SocialGamingManager.LEADERBOARD_CLASSIC, null);
		if (board != "offline") Make("social", "socialGamingManager").AddComponent<SocialGamingManager>();
		ScoreData score = Keeper();
		Frames(2);
		Assert.Equal(loaded, score.highscore);
		Messenger<int>.Invoke("scoredata_addToScore", 400);
		Assert.Equal(afterScoring, score.highscore);
		// Only when scoring moved the target (400 beat 300 or 0) is 400 written over the stored
		// 500; a target of 1,000,000 or 500 leaves it untouched.
		Assert.Equal(afterScoring == loaded ? 500 : 400, PlayerPrefs.GetInt("highscoreClassic"));
	}

	[Fact]
	public void ComboMultipliesEveryLaterPoint()
	{
		ScoreData score = Keeper();
		List<string> combos = Heard("currentCombo");
		Frames(1);
		// 1 + 2 = 3, then × 4 = 12, so adding 10 gives 120; adding −12 brings the combo to 0 and
		// the next 10 adds nothing.
		Messenger<int>.Invoke("scoredata_addCombo", 2);
		score.MultiplyCombo(4);
		Messenger<int>.Invoke("scoredata_addToScore", 10);
		Messenger<int>.Invoke("scoredata_addCombo", -12);
		Messenger<int>.Invoke("scoredata_addToScore", 10);
		Assert.Equal(new[] { "3", "12", "0" }, combos);
		Assert.Equal(120, score.score);
	}

	// Combo awards need the final combo inside a band.
	[Theory]
	[InlineData(65, "CalamityMobSixtyPoints")]
	[InlineData(75, null)]
	[InlineData(105, "HealthInsuranceOneHundredCombo")]
	public void EndGameComboAwardsNeedTheBand(int combo, string award)
	{
		ScoreData score = Keeper();
		Frames(1);
		// Set straight on the field to skip scoring; 65 and 105 each fall inside a band that
		// unlocks one award, 75 inside none.
		score.currentCombo = combo;
		score.OnEndGame();
		Assert.Equal(award == null ? new string[0] : new[] { award }, Unlocked());
	}

	[Fact]
	public void AwardsUnlockAtTheNumberInTheirNameOthersAtOnceAndOnlyOnce()
	{
		// 999,999 stays short of unlocking; adding 5,000,000 and then int.MaxValue still unlocks
		// PokarScorTenMil, and ScoreTwentyFiveThousand unlocks on a delta of 1.
		AwardListener.UpdateAwardProgressWithDelta(AwardType.HoardScoreSevenFigures, 999999);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.PokarScorTenMil, 5000000);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.PokarScorTenMil, int.MaxValue);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.ScoreTwentyFiveThousand, 1);
		Assert.Equal(new[] { "PokarScorTenMil", "ScoreTwentyFiveThousand" }, Unlocked().OrderBy(s => s));
		// The extra 1 reaches 1,000,000 and unlocks; the UnlockAward call after it must not log a
		// second unlock line.
		AwardListener.UpdateAwardProgressWithDelta(AwardType.HoardScoreSevenFigures, 1);
		AwardListener.UnlockAward(AwardType.HoardScoreSevenFigures);
		AwardListener.UnlockAward(30);
		Assert.Contains("ThirtyPercentBullseye", Unlocked());
		Assert.Single(EngineHost.Log, "Award unlocked: HoardScoreSevenFigures");
	}

	[Fact]
	public void PauseTapShowsPauseScreenBlursStopsTimeAndFadesMusicUntilResume()
	{
		GameObject screen = EngineHost.CreatePrefab("UI_PauseScreen");
		screen.AddComponent<GameScreen>();
		EngineHost.RegisterPrefab("GameUI/UI_PauseScreen", screen);
		BlurTrigger blur = Make("camera").AddComponent<BlurTrigger>();
		GameObject trigger = Make("pauseButton");
		trigger.AddComponent<PauseTriggerListener>();
		Frames(1);
		// A second click must not open another pause screen, as the single GameScreen assertion
		// below checks.
		trigger.SendMessage("OnClick");
		trigger.SendMessage("OnClick");
		Frames(1);
		Assert.Single(Object.FindObjectsOfType<GameScreen>());
		Assert.True(blur.blurOn);
		Assert.True(PauseManager.instance.isPaused);
		Assert.True(TimeManager.isPaused);
		// Music pause volume reads 1 while paused and drops back to 0 on Resume, which also plays
		// the unpause sound.
		Assert.Equal(1f, EventManager.Instance.GetParameter("music/all_themes", "PauseVolume"));
		PauseManager.instance.Resume();
		Assert.False(TimeManager.isPaused);
		Assert.Equal(0f, EventManager.Instance.GetParameter("music/all_themes", "PauseVolume"));
		Assert.True(EventManager.Instance.IsPlaying("common/unpause_game"));
	}

	[Theory]
	[InlineData(true, false, true)]
	[InlineData(false, false, false)]
	[InlineData(true, true, false)]
	public void GoingToBackgroundPausesUnlessTheTriggerIsDisabled(bool background, bool disabled, bool paused)
	{
		Make("camera").AddComponent<BlurTrigger>();
		GameObject trigger = Make("pauseButton");
		trigger.AddComponent<PauseTriggerListener>();
		Frames(1);
		// The disable message must come before the background notice for the pause to be
		// suppressed.
		if (disabled) Messenger.Invoke("DisablePauseTrigger");
		trigger.SendMessage("OnApplicationPause", background);
		Assert.Equal(paused, PauseManager.instance.isPaused);
	}

	[Fact]
	public void TimeManagerPauseKeepsTheGameScaleAndTheGeometricScalarFollowsIt()
	{
		Assert.Equal(0.9f, TimeManager.instance.GetGeometricScalar(0.9f), 4);
		TimeManager.timeScale = 0.5f;
		// At time scale 0.5 the scalar 0.9 moves halfway toward 1 (0.95); while paused it reads 1.
		Assert.Equal(0.95f, TimeManager.instance.GetGeometricScalar(0.9f), 4);
		TimeManager.Pause();
		// Paused twice but unpaused once, and deltaTime is non-zero again afterwards, so repeated
		// pauses do not stack.
		TimeManager.Pause();
		Frames(1);
		Assert.Equal(0f, TimeManager.deltaTime);
		Assert.Equal(1f, TimeManager.instance.GetGeometricScalar(0.9f), 4);
		TimeManager.Unpause();
		Frames(1);
		Assert.Equal(0.025f, TimeManager.deltaTime, 4);
	}

	[Fact]
	public void FreezeFrameHoldsPhysicsSpritesSoundParticlesAnimationAndScaledTweens()
	{
		GameObject ball = Make("ball");
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(2, 0, 0);
		TrailRenderer trail = ball.AddComponent<TrailRenderer>();
		trail.time = 0.5f;
		ball.AddComponent<FreezePhysicsListener>();
		tk2dSpriteAnimator sprite = Make("sprite").AddComponent<FreezeSpriteAnimatorListener>().GetComponent<tk2dSpriteAnimator>();
		GameObject hum = Make("hum");
		hum.AddComponent<FreezeSoundListener>().soundEventName = "hum";
		EventManager.Instance.PostEvent("hum", EventAction.PlaySound, hum);
		ParticleSystem sparks = Make("sparks").AddComponent<FreezeParticleEffect>().GetComponent<ParticleSystem>();
		Animation clip = Make("clip").AddComponent<FreezeAnimClipListener>().GetComponent<Animation>();
		GameObject world = Make("world"), menu = Make("menu");
		iTween.MoveTo(world, iTween.Hash("x", 10, "time", 10, "easetype", "linear"));
		iTween.MoveTo(menu, iTween.Hash("x", 10, "time", 10, "easetype", "linear", "ignoretimescale", true));
		Frames(1);
		// Two frames in, the positions are sampled; ten frames later all checks are captured as
		// booleans but asserted only after the further fifteen frames that end the freeze.
		FreezeFrameScript.FreezeGame(1f);
		Frames(2);
		float ballAt = ball.transform.position.x, worldAt = world.transform.position.x, menuAt = menu.transform.position.x;
		Frames(10);
		// While frozen the trail time reads 999 and the body is kinematic; the menu tween ignores
		// time scale, so it alone keeps moving.
		bool[] frozen = { TimeManager.isPaused, body.isKinematic, trail.time == 999, sprite.Paused, EventManager.Instance.IsPaused("hum", hum),
			sparks.isPaused, !clip.enabled, ball.transform.position.x == ballAt, world.transform.position.x == worldAt, menu.transform.position.x > menuAt };
		Frames(15);
		Assert.DoesNotContain(false, frozen);
		Assert.False(TimeManager.isPaused || body.isKinematic || sprite.Paused || sparks.isPaused || !clip.enabled);
		// Release must restore the velocity and trail time that were there before the freeze.
		Assert.Equal(new Vector3(2, 0, 0), body.velocity);
		Assert.Equal(0.5f, trail.time);
		Assert.True(EventManager.Instance.IsPlaying("hum", hum));
		Frames(1);
		Assert.True(world.transform.position.x > worldAt && ball.transform.position.x > ballAt);
	}

	[Fact]
	public void NestedFreezesReleaseOnlyWhenTheLastEnds()
	{
		GameObject hum = Make("hum");
		hum.AddComponent<FreezeSoundListener>().soundEventName = "hum";
		EventManager.Instance.PostEvent("hum", EventAction.PlaySound, hum);
		Freezer.FreezeAll();
		Freezer.FreezeAll();
		// One unfreeze after two freezes keeps everything frozen, and a sound listener created
		// during the freeze is paused within a frame.
		Freezer.UnfreezeAll();
		bool held = Freezer.IsFrozen && EventManager.Instance.IsPaused("hum", hum);
		GameObject late = Make("late");
		late.AddComponent<FreezeSoundListener>().soundEventName = "buzz";
		EventManager.Instance.PostEvent("buzz", EventAction.PlaySound, late);
		Frames(1);
		bool lateHeld = EventManager.Instance.IsPaused("buzz", late);
		// The last unfreeze resumes both the early and the late sound.
		Freezer.UnfreezeAll();
		Assert.True(held);
		Assert.True(lateHeld);
		Assert.False(Freezer.IsFrozen);
		Assert.True(EventManager.Instance.IsPlaying("hum", hum) && EventManager.Instance.IsPlaying("buzz", late));
	}
}
