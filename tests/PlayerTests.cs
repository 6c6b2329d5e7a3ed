/*
 * Tests for the player: tilt steering and calibration presets, the arena boundary, crashing,
 * revival and game over. Scene builds a camera, game flow, score keeper, startup, bounds and a
 * player whose prefabs are set, then runs one frame so everything starts. Tests steer by setting
 * Input.acceleration and advancing frames, cause crashes by sending OnTriggerEnter to killer
 * colliders, and read the outcome from PlayerControl, GameFlowControl, ScoreData, the log and the
 * Social API.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : EngineTest
{
	// Arena: x from -10 to 7.78, y from -5 to 5.
	static WorldBoundary Bounds(string tag = "worldBounds")
	{
		// The tag picks which boundary the code under test finds; the calibration test uses
		// worldBoundsCalibration.
		WorldBoundary b = Make("bounds", tag).AddComponent<WorldBoundary>();
		b.orthoSize = 5; b.topLetterBoxCutOff = 0; b.origin = new Vector3(-10, 5, 0);
		return b;
	}

	static PlayerControl Scene(float crashTime = 2f)
	{
		// Every component Scene adds is something the player or the game flow looks up during a
		// crash or game over.
		GameObject cam = Make("camera", "MainCamera");
		cam.AddComponent<Camera>(); cam.AddComponent<CameraShakeEffects>(); cam.AddComponent<CameraWhiteFlash>();
		Make("flow", "GameController").AddComponent<GameFlowControl>();
		GameObject keeper = Make("keeper", "scoreKeeper");
		keeper.AddComponent<LeaderboardModel>(); keeper.AddComponent<ScoreData>();
		Make("start").AddComponent<GameStartUp>();
		Bounds();
		GameObject p = Make("player", "Player");
		p.AddComponent<SphereCollider>();
		PlayerControl pc = p.AddComponent<PlayerControl>();
		pc.crashTime = crashTime;
		pc.playeDeathPrefab = EngineHost.CreatePrefab("death");
		pc.smokePrefab = EngineHost.CreatePrefab("smoke");
		pc.tiltTargetReticlePrefab = EngineHost.CreatePrefab("reticle");
		pc.endGameTargetPrefab = EngineHost.CreatePrefab("target");
		pc.endGameTargetPrefab.AddComponent<RevivalTarget>();
		Frames(1);
		return pc;
	}

	static GameFlowControl Flow() { return GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>(); }

	static void PlaceTarget(float x, float y)
	{
		Object.FindObjectOfType<RevivalTarget>().transform.position = new Vector3(x, y, 0);
	}

	/// <summary>
	/// The hitbox tagged playerDotCollider is a child of the player. The dot's spawnTime is 0, so
	/// it is live at once unless a test raises it.
	/// </summary>
	static KillPlayerDotCollider Dot(PlayerControl pc)
	{
		GameObject hitbox = Make("dotHitbox", "playerDotCollider");
		hitbox.transform.parent = pc.transform;
		hitbox.AddComponent<SphereCollider>();
		GameObject dot = Make("dot");
		KillPlayerDotCollider kill = dot.AddComponent<KillPlayerDotCollider>();
		kill.enemyAI = dot.AddComponent<EnemyDotAI>();
		kill.enemyAI.spawnTime = 0;
		return kill;
	}

	static void Touch(KillPlayerDotCollider dot, PlayerControl pc)
	{
		// GetComponentsInChildren puts the player's own collider before its children's, so Last
		// gives the hitbox child.
		dot.SendMessage("OnTriggerEnter", pc.GetComponentsInChildren<SphereCollider>().Last());
	}

	[Fact]
	public void TiltSteersWithSavedSensitivityClampsAndRecalibrates()
	{
		PlayerPrefs.SetFloat("SETTING_TILT", 1f);
		PlayerControl pc = Scene();
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Frames(1);
		// regular preset 0.92 * tilt 0.5, x factor 1 + saved setting 1
		Assert.Equal(0.92f, pc.transform.position.x, 3);
		Assert.False(pc.isInDeadZone);
		// After twenty more frames the player rests at x 6.778, one unit inside the 7.778 right
		// edge, and y stays 0.
		Frames(20);
		Assert.Equal(new Vector3(6.778f, 0, 0), pc.transform.position, new Near(0.01f));
		Input.acceleration = new Vector3(0.001f, 0, 0);
		Frames(1);
		Assert.True(pc.isInDeadZone);
		// After recalibrating with the topdown preset, a flat device moves the player up 0.075 in
		// one frame.
		PlayerPrefs.SetString("positionPreference", "topdown");
		Messenger.Invoke("recalibrate");
		Input.acceleration = new Vector3(0, 0, -1);
		Frames(1);
		Assert.Equal(0.075f, pc.transform.position.y, 3);
	}

	[Theory]
	[InlineData(null, 0f, 0.7875f)]
	[InlineData("topdown", 0f, 0.0625f)]
	[InlineData("custom", 0.6f, 0.25f)]
	[InlineData("sideways", 0f, 0f)]
	public void CalibrationPresetSetsHowAFlatDeviceSteers(string preset, float dx, float dy)
	{
		if (preset != null) PlayerPrefs.SetString("positionPreference", preset);
		// The custom values are set in every case, but only the custom preset turns them into an x
		// offset.
		PlayerPrefs.SetFloat("customX", -0.2f);
		PlayerPrefs.SetFloat("customY", 0.4f);
		PlayerControl pc = Scene();
		Input.acceleration = new Vector3(0, 0, -1);
		Frames(1);
		Assert.Equal(new Vector3(dx, dy, 0), pc.transform.position, new Near(0.001f));
	}

	[Fact]
	public void CalibrationPlayerMovesOnRealTimeWhileTimeIsPaused()
	{
		Make("start").AddComponent<GameStartUp>();
		Bounds("worldBoundsCalibration");
		PlayerControlForCalibration pc = Make("calibration").AddComponent<PlayerControlForCalibration>();
		// Thirty frames still move the player to the 6.778 limit while time is paused.
		TimeManager.Pause();
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Frames(30);
		Assert.Equal(6.778f, pc.transform.position.x, 2);
	}

	[Fact]
	public void ArenaBoundsHangBelowTheOriginPastTheLetterbox()
	{
		WorldBoundary b = Bounds();
		// A cutoff of 2 lowers Top from 5 to 3 while Bottom stays -5. A sphere of radius 0.5 at y
		// 2.5 just reaches 3 and fits, but at 2.6 it reaches 3.1 and does not.
		b.topLetterBoxCutOff = 2;
		Assert.Equal(new[] { -10f, 7.778f, 3f, -5f }, new[] { b.Left, b.Right, b.Top, b.Bottom }, new Near(0.001f));
		Assert.True(b.PointInBounds(new Vector3(-10, 3, 0)));
		Assert.False(b.PointInBounds(new Vector3(-10.01f, 0, 0)));
		Assert.False(b.PointInBounds(new Vector3(7.8f, 0, 0)));
		Assert.False(b.PointInBounds(new Vector3(0, 3.01f, 0)));
		Assert.False(b.PointInBounds(new Vector3(0, -5.01f, 0)));
		Assert.True(b.SphereInBounds(new Vector3(0, 2.5f, 0), 0.5f));
		Assert.False(b.SphereInBounds(new Vector3(0, 2.6f, 0), 0.5f));
		// Fifty random draws from the boundary must all land inside it.
		Assert.All(Enumerable.Range(0, 50), i => Assert.True(b.PointInBounds(b.GetRandomPositionInBoundary())));
	}

	// Steered onto the bullseye: revive; next crash lands in the 30% ring: bonus, award, game over.
	[Fact]
	public void CrashSteeredToBullseyeRevivesThenBonusEndsTheGame()
	{
		PlayerControl pc = Scene(2f);
		GameObject boss = Make("bossHand");
		boss.AddComponent<KillPlayerCollider>();
		KillPlayerDotCollider dot = Dot(pc);
		Frames(1);
		boss.SendMessage("OnTriggerEnter", pc.collider);
		Assert.Equal(PlayerState.Crashing, pc.playerState);
		Assert.True(Flow().playerCrashed);
		// The target is at x 5.2. Tilting right for 61 frames carries the player onto it, which
		// revives it as Invincible and counts one revive.
		PlaceTarget(5.2f, 0);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Frames(61);
		Assert.Equal(PlayerState.Invincible, pc.playerState);
		Assert.Equal(1, Flow().revives);
		Input.acceleration = Vector3.zero;
		// While invincible, touching a dot does not crash the player; after 90 frames it is Active
		// again.
		Touch(dot, pc);
		Assert.Equal(PlayerState.Invincible, pc.playerState);
		Frames(90);
		Assert.Equal(PlayerState.Active, pc.playerState);
		Vector3 at = pc.transform.position;
		Touch(dot, pc);
		// The second target is placed one unit from the crash point. The game then ends with 5000
		// points, and the death prefab appears where the crash happened.
		PlaceTarget(at.x - 1, at.y);
		Frames(61);
		Assert.False(pc.gameObject.activeSelf);
		Assert.True(Flow().gameEnded);
		Assert.Equal(5000, Object.FindObjectOfType<ScoreData>().score);
		Assert.Equal(at, GameObject.Find("death(Clone)").transform.position);
		long reported = 0;
		IAchievement[] awards = null;
		// The score reported to the classic leaderboard and the completed ThirtyPercentBullseye
		// achievement are read back through Social after one frame.
		Social.LoadScores(SocialGamingManager.LEADERBOARD_CLASSIC, s => reported = s[0].value);
		Social.LoadAchievements(a => awards = a);
		Frames(1);
		Assert.Equal(5000, reported);
		Assert.Contains(awards, x => x.id == "ThirtyPercentBullseye" && x.completed);
	}

	[Theory]
	[InlineData(false, false, 1.3f)]
	[InlineData(true, true, 2f)]
	public void WithoutRevivalOrAgainstABossTheCrashEndsTheGameAfterADelay(bool revival, bool boss, float seconds)
	{
		PlayerControl pc = Scene(2f);
		pc.revivalEnabled = revival;
		GameObject enemy = Make("enemy");
		enemy.AddComponent<KillPlayerCollider>();
		if (boss) enemy.AddComponent<BossSpawnHandler>();
		Frames(1);
		enemy.SendMessage("OnTriggerEnter", pc.collider);
		// The boss goes during the delay: no target was made, so the delay still ends the game.
		if (boss) Object.Destroy(enemy);
		Assert.Null(Object.FindObjectOfType<RevivalTarget>());
		Assert.Equal(!boss, Flow().playerCrashed);
		Assert.Contains(boss ? "Analytics event: die_to_boss" : "Analytics event: die_to_dots", EngineHost.Log);
		// The frame count is the delay divided by 0.05, less two, so the player is still active;
		// four more frames go past the delay and end the game.
		Frames((int)(seconds / 0.05f) - 2);
		Assert.True(pc.gameObject.activeSelf);
		Frames(4);
		Assert.False(pc.gameObject.activeSelf);
		Assert.True(Flow().gameEnded);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("spawning")]
	[InlineData("skip")]
	[InlineData("sticky")]
	[InlineData("atomic")]
	[InlineData("deactivated")]
	public void ContactKillsOnlyALiveUnshieldedDot(string guard)
	{
		PlayerControl pc = Scene();
		KillPlayerDotCollider dot = Dot(pc);
		if (guard == "spawning") dot.enemyAI.spawnTime = 5;
		if (guard == "skip") dot.enemyAI.skipCollisionResolution = true;
		if (guard == "sticky") Make("shield").AddComponent<StickyShield>();
		if (guard == "atomic") Make("shield").AddComponent<AtomicShield>();
		KillPlayerCollider wall = Make("wall").AddComponent<KillPlayerCollider>();
		Frames(1);
		if (guard == "deactivated") { wall.activated = false; wall.SendMessage("OnTriggerEnter", pc.collider); }
		else Touch(dot, pc);
		// Only the case with no guard crashes the player; each guard leaves it Active.
		Assert.Equal(guard == null ? PlayerState.Crashing : PlayerState.Active, pc.playerState);
	}

	// Each revive shortens the next crash window: 6, 6, 3, 2.
	[Fact]
	public void CrashTimeShrinksWithRevives()
	{
		PlayerControl pc = Scene(6f);
		float[] times = new float[4];
		for (int i = 0; i < 4; i++)
		{
			// crashTimeLeft is read straight after each crash, then Revive clears the crash before
			// the next pass.
			pc.CrashAndBurn();
			times[i] = pc.crashTimeLeft;
			pc.Revive();
		}
		Assert.Equal(new[] { 6f, 6f, 3f, 2f }, times);
	}

	/// <summary>
	/// Compares floats and vectors within a fixed tolerance for Assert.Equal. A match within a
	/// tolerance is not transitive, so the hash codes are constant to keep matching values in the
	/// same bucket.
	/// </summary>
	class Near : System.Collections.Generic.IEqualityComparer<float>, System.Collections.Generic.IEqualityComparer<Vector3>
	{
		readonly float _tolerance;
		public Near(float tolerance) { _tolerance = tolerance; }
		public bool Equals(float a, float b) { return Mathf.Abs(a - b) <= _tolerance; }
		public bool Equals(Vector3 a, Vector3 b) { return (a - b).magnitude <= _tolerance; }
		public int GetHashCode(float f) { return 0; }
		public int GetHashCode(Vector3 v) { return 0; }
	}
}
