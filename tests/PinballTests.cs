/*
 * Tests for the pinball layer: baddie spawning and damage, the ball, goals and stars, combo links,
 * awards and the Baron's voice lines. Static helpers build each part of a scene from fresh objects
 * and prefabs, wiring in only the fields a test needs. Each test then drives the scene in one of
 * three ways: it calls hit methods, sends OnTriggerEnter messages, or fires Messenger events.
 * Between steps it advances frames and checks component state, the chain of combo link names, the
 * score and the engine log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Pinball jobs 15-18: baddies, ball and goals, combos, the Baron's voice.
public class PinballTests : EngineTest
{
	/// <summary>
	/// Builds the object tagged scoreKeeper with a leaderboard model, a score keeper whose pop-out
	/// prefab carries a text mesh and combiner, and a separate ComboMonitor; returns the ScoreData
	/// so tests can read score and currentCombo.
	/// </summary>
	static ScoreData Keeper()
	{
		GameObject g = Make("Score", "scoreKeeper");
		g.AddComponent<LeaderboardModel>();
		GameObject pop = EngineHost.CreatePrefab("Pop");
		pop.AddComponent<tk2dTextMesh>();
		pop.AddComponent<ScorePopOutCombiner>();
		g.AddComponent<PinballScoreKeeper>().pointPopOutPrefab = pop;
		Make("Combo").AddComponent<ComboMonitor>();
		return g.AddComponent<ScoreData>();
	}

	/// <summary>
	/// Reads the names of the links ComboMonitor.Instance holds, in order, so tests can compare a
	/// whole combo chain as one string array.
	/// </summary>
	static string[] Links() { return ComboMonitor.Instance.Links.Select(l => l.name).ToArray(); }

	/// <summary>
	/// Runs one frame first so a pending unlock can reach the engine log, then looks for the exact
	/// "Award unlocked: " line; calling it twice in one expression also advances two frames.
	/// </summary>
	static bool Award(AwardType a) { Frames(1); return EngineHost.Log.Contains("Award unlocked: " + a); }

	static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Each clip gets a length of 1 and is registered under its own name, so IsPlaying checks can
	/// use that same string.
	/// </summary>
	static Animation Anim(GameObject g, params string[] clips)
	{
		Animation a = g.AddComponent<Animation>();
		foreach (string c in clips) a.AddClip(new AnimationClip { name = c, length = 1f }, c);
		return a;
	}

	/// <summary>
	/// Turns g into a baddie with the given health. The 1-second spawn animation raises
	/// spawnFinished at 0.9, the idle and damage animations run 0.5, and the 2left and 1left skins
	/// exist for the damage states. The spikes start at zSpeed 90 and the capsule collider starts
	/// off, so the first test can see the spawn turn it on.
	/// </summary>
	static PinBarrier Baddie(GameObject g, int health)
	{
		g.tag = "pinbarrier";
		SkeletonDataAsset asset = new SkeletonDataAsset();
		Spine.SkeletonData d = asset.GetSkeletonData(false);
		d.AddAnimation("spawn", 1f).AddEvent(0.9f, "spawnFinished");
		foreach (string a in new[] { "idleColor", "dmg", "2leftIdle", "1leftIdle" }) d.AddAnimation(a, 0.5f);
		d.AddSkin("2left");
		d.AddSkin("1left");
		SkeletonAnimation anim = g.AddComponent<SkeletonAnimation>();
		anim.skeletonDataAsset = asset;
		BumperBaddieStateMachine fsm = g.AddComponent<BumperBaddieStateMachine>();
		fsm.skeletonAnim = anim;
		fsm.spikeLooper = Child(g, "Spikes").AddComponent<RotationAnimationHelper>();
		fsm.spikeLooper.zSpeed = 90;
		g.AddComponent<CapsuleCollider>().enabled = false;
		PinBarrier b = g.AddComponent<PinBarrier>();
		b.health = health;
		b.normalDeathPrefab = EngineHost.CreatePrefab("Death");
		b.turnOnAfterSpawn = new List<MonoBehaviour>();
		return b;
	}

	/// <summary>
	/// Names are Baddie0, Baddie1 and so on, each built with the same health.
	/// </summary>
	static PinBarrier[] Baddies(int count, int health)
	{
		return Enumerable.Range(0, count).Select(i => Baddie(Make("Baddie" + i), health)).ToArray();
	}

	static BarrierSpawner.BaddieGate Gate(GameObject prefab, int interval, int count)
	{
		return new BarrierSpawner.BaddieGate { baddies = new List<GameObject> { prefab }, spawnInterval = interval, enemiesPerGate = count };
	}

	/// <summary>
	/// The markers span x from -4 to -1 and y from 1 to 3; the delay test asserts that every spawn
	/// lands in that box.
	/// </summary>
	static BarrierSpawner Spawner(params BarrierSpawner.BaddieGate[] gates)
	{
		BarrierSpawner s = Make("Spawner").AddComponent<BarrierSpawner>();
		s.topLeftMarker = Make("TL");
		s.topLeftMarker.transform.position = new Vector3(-4, 3, 0);
		s.bottomRightMarker = Make("BR");
		s.bottomRightMarker.transform.position = new Vector3(-1, 1, 0);
		s.gates = gates.ToList();
		return s;
	}

	/// <summary>
	/// Each taunt list gets one clip, except combo, which gets two; the deck test relies on that to
	/// tell the first two combo picks apart.
	/// </summary>
	static BaronVoiceSystem Baron()
	{
		BaronVoiceSystem b = Make("Baron").AddComponent<BaronVoiceSystem>();
		b.startTaunts = Clips("start");
		b.deathTaunts = Clips("death");
		b.comboTaunts = Clips("combo1", "combo2");
		b.superballTaunts = Clips("super");
		b.crowdTaunts = Clips("crowd");
		return b;
	}

	static List<AudioClip> Clips(params string[] names)
	{
		// Clips are 10 samples at 10 Hz, so each lasts one second.
		return names.Select(n => AudioClip.Create(n, 10, 1, 10, false)).ToList();
	}

	/// <summary>
	/// Gives the name of the clip that is sounding, or null when the source is silent.
	/// </summary>
	static string Playing(BaronVoiceSystem b) { return b.audio.isPlaying ? b.audio.clip.name : null; }

	/// <summary>
	/// The clip is read straight after the message, before any frame runs. The following 2-second
	/// frame lets a 1-second clip end, so the next call starts from silence.
	/// </summary>
	static string Say(BaronVoiceSystem b, string msg)
	{
		Messenger.Invoke(msg);
		string said = Playing(b);
		Frames(1, 2f);
		return said;
	}

	static StarMonitor Stars(int count)
	{
		StarMonitor m = Make("Stars").AddComponent<StarMonitor>();
		Anim(m.gameObject, "DING", "bgDeath");
		m.orderedStarList = Enumerable.Range(0, count).Select(i => Anim(Make("Star" + i), "BSPB_BgStarGlow").gameObject).ToList();
		m.borders = new List<GameObject>();
		m.wallStarPrefab = EngineHost.CreatePrefab("WallStar");
		m.wallStarPrefab.AddComponent<WallStar>();
		return m;
	}

	/// <summary>
	/// The goal starts inactive. Its dependent object is a separate tile root whose Tiles child
	/// holds the intro and outro animations and a Star child.
	/// </summary>
	static GameObject Goal(string name)
	{
		GameObject g = Make(name);
		g.SetActive(false);
		GameObject tiles = Child(Make(name + "Tile"), "Tiles");
		Anim(tiles, "BSPB_GoalIntro", "BSPB_GoalOutro");
		Child(tiles, "Star");
		g.AddComponent<GoalSegment>().dependentObjects = new List<GameObject> { tiles.transform.parent.gameObject };
		return g;
	}

	/// <summary>
	/// Two goals with at most two lit and a switch interval of 1; tests later widen this to three
	/// goals.
	/// </summary>
	static GoalArray Goals()
	{
		GoalArray a = Make("Goals").AddComponent<GoalArray>();
		a.switchInterval = 1;
		a.minGoals = 1;
		a.maxGoals = 2;
		a.goals = new List<GameObject> { Goal("GoalA"), Goal("GoalB") };
		return a;
	}

	/// <summary>
	/// Assert.Single fails unless exactly one goal is active, so each call also checks that count.
	/// </summary>
	static GameObject Lit(GoalArray a) { return Assert.Single(a.goals, g => g.activeSelf); }

	/// <summary>
	/// streak is the wall-ball trigger count; the wall-ball combo is named "wallball".
	/// </summary>
	static GameObject Ball(int streak)
	{
		GameObject ball = Make("Ball", "soccerball");
		ball.AddComponent<SphereCollider>();
		CapMovementPinballCollisionHelper h = ball.AddComponent<CapMovementPinballCollisionHelper>();
		h.wallBallTriggerCount = streak;
		h.wallBallComboName = "wallball";
		return ball;
	}

	static GameObject ComboMonitors()
	{
		GameObject g = Make("Monitors");
		g.AddComponent<PainChainComboMonitor>().painchainComboName = "pain";
		g.AddComponent<PerfectBaddieHitComboMonitor>().perfectComboName = "perfect";
		return g;
	}

	/// <summary>
	/// Kills at most one unit apart count as a multi-kill; the ball carries a SoccerBall and the
	/// tag soccerball.
	/// </summary>
	static SoccerBallComboMonitor KillMonitor()
	{
		GameObject ball = Make("Ball", "soccerball");
		ball.AddComponent<SoccerBall>();
		SoccerBallComboMonitor m = ball.AddComponent<SoccerBallComboMonitor>();
		m.killTimeGap = 1;
		m.doubleKillName = "double";
		m.superballName = "superball";
		return m;
	}

	[Fact]
	public void SpawnerGatesBaddiesThatSpawnInTakeHitsAndDie()
	{
		// A baron is present so the test can check that the crowd taunt plays once the spawner has
		// filled its gates.
		ScoreData score = Keeper();
		BaronVoiceSystem baron = Baron();
		GameObject prefab = EngineHost.CreatePrefab("Baddie");
		Baddie(prefab, 3);
		GameObject body = Child(prefab, "Body");
		body.AddComponent<SphereCollider>().enabled = false;
		prefab.AddComponent<EnablePhysicsColliderOnSpawn>().physicsCollider = body.collider;
		// The first gate spawns one baddie after a 2 interval; the second has interval 0 and room
		// for nine.
		Spawner(Gate(prefab, 2, 1), Gate(prefab, 0, 9));
		Frames(5, 0.5f);
		Assert.Equal(2, PinBarrier.AllBarriers.Count);
		Frames(3, 0.5f);
		Assert.Equal(5, PinBarrier.AllBarriers.Count);
		Assert.Equal("crowd", Playing(baron));
		// After the crash, four more frames add no barrier, so spawning stops at five.
		Messenger.Invoke("PlayerCrashedAndBurned");
		Frames(4, 0.5f);
		Assert.Equal(5, PinBarrier.AllBarriers.Count);
		PinBarrier b = PinBarrier.AllBarriers[0];
		Assert.True(b.IsSpawned && b.collider.enabled && b.GetComponentInChildren<SphereCollider>().enabled);
		SkeletonAnimation anim = b.GetComponent<SkeletonAnimation>();
		RotationAnimationHelper spikes = b.GetComponentInChildren<RotationAnimationHelper>();
		// Health 3: the first hit swaps to the 2left skin and raises the spikes to 450; the second
		// plays dmg, and once it ends the skin becomes 1left, the idle becomes 1leftIdle and the
		// spikes drop back to 90.
		b.OnHit(1);
		Assert.Equal("2left", anim.skeleton.Skin.Name);
		Assert.Equal(450f, spikes.zSpeed);
		b.OnHit(1);
		Assert.Equal("dmg", anim.AnimationName);
		Frames(3, 0.5f);
		Assert.Equal("1left", anim.skeleton.Skin.Name);
		Assert.Equal("1leftIdle", anim.AnimationName);
		Assert.Equal(90f, spikes.zSpeed);
		// The third hit kills: the object is gone a frame later, the barrier list shrinks to 4,
		// the kill scores 200 and a Death clone is left behind.
		b.OnHit(1);
		Frames(1);
		Assert.True(b == null);
		Assert.Equal(4, PinBarrier.AllBarriers.Count);
		Assert.Equal(200, score.score);
		Assert.NotNull(GameObject.Find("Death(Clone)"));
	}

	[Fact]
	public void StationaryDestroyerKillsTheOlderOfTwoOverlappingBaddies()
	{
		PinBarrier old = Baddie(Make("Old"), 5);
		old.gameObject.AddComponent<StationaryDestroyer>();
		Frames(3);
		// Young is spawned three frames after Old and away from it, then moved onto it, so the two
		// overlap only from that point on.
		PinBarrier young = Baddie(Make("Young"), 5);
		young.transform.position = new Vector3(3, 0, 0);
		young.gameObject.AddComponent<StationaryDestroyer>();
		Frames(1);
		young.transform.position = Vector3.zero;
		Assert.False(old == null);
		Frames(20);
		Assert.True(old == null);
		Assert.False(young == null);
		Assert.NotNull(GameObject.Find("Death(Clone)"));
	}

	[Fact]
	public void SpawnerWaitsItsDelayInsideItsMarkersAndRepeatsItsLastGate()
	{
		GameObject prefab = EngineHost.CreatePrefab("Dot");
		prefab.tag = "dot";
		// With delay 1 and 0.5-second frames, the first frame still shows no dot and the second
		// shows one. Four more frames bring the total to three, because the single gate keeps
		// repeating.
		Spawner(Gate(prefab, 1, 0)).delay = 1;
		Frames(1, 0.5f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("dot"));
		Frames(1, 0.5f);
		Assert.Single(GameObject.FindGameObjectsWithTag("dot"));
		Frames(4, 0.5f);
		GameObject[] dots = GameObject.FindGameObjectsWithTag("dot");
		Assert.Equal(3, dots.Length);
		Assert.All(dots, d => Assert.True(d.transform.position.x >= -4 && d.transform.position.x <= -1 && d.transform.position.y >= 1 && d.transform.position.y <= 3));
	}

	[Fact]
	public void BallBouncesScoresGoalStreaksAndLightsStars()
	{
		ScoreData score = Keeper();
		Make("Bounds", "worldBounds").AddComponent<WorldBoundary>().topLetterBoxCutOff = 0;
		GameObject ball = Ball(2);
		ball.transform.position = new Vector3(5, -3, 0);
		CapMovementController move = ball.AddComponent<CapMovementController>();
		move.velocity = new Vector3(20, 0, 0);
		move.radius = 0.5f;
		GoalArray goals = Goals();
		StarMonitor stars = Stars(2);
		Animation bumper = Anim(Make("Bumper"), "BSPB_GoalHit");
		bumper.gameObject.AddComponent<BumperAnimationController>().bounceDirection = BounceDirection.Left;
		DribbleBlaster blaster = Make("Blaster").AddComponent<DribbleBlaster>();
		blaster.deathPrefab = EngineHost.CreatePrefab("Boom");
		blaster.blastComboName = "blast";
		PinBarrier barrier = Baddie(Make("Barrier"), 5);
		Frames(1, 0.25f);
		bumper.SendMessage("OnTriggerEnter", ball.collider);
		Assert.True(bumper.IsPlaying("BSPB_GoalHit"));
		// The blaster destroys a barrier that enters it, and this adds the blast link.
		blaster.SendMessage("OnTriggerEnter", barrier.collider);
		Frames(3, 0.25f);
		Assert.True(barrier == null);
		Assert.Equal(5.5f, ball.transform.position.x, 3);
		GameObject goal = Lit(goals);
		goal.SendMessage("OnTriggerEnter", ball.collider);
		goal.SendMessage("OnTriggerEnter", ball.collider);
		Messenger<int, int, Vector3>.Invoke("hitGoalTrigger", 1, 2, ball.transform.position);
		Frames(3, 0.25f);
		goal.SendMessage("OnTriggerEnter", ball.collider);
		Assert.Equal(new[] { "blast", "wallball" }, Links());
		// The asserted total is 500 + 1400 × 2 + 600 = 3900.
		Assert.Equal(500 + (200 + 200 + 1000) * 2 + 200 * 3, score.score);
		Assert.True(stars.orderedStarList[0].activeSelf && stars.orderedStarList[0].animation.IsPlaying("BSPB_BgStarGlow"));
		Assert.False(stars.orderedStarList[1].activeSelf);
		Assert.Null(GameObject.Find("WallStar(Clone)"));
		// Goal counts drop back: the lit star stays; the next rise lights the next star.
		Messenger<int, int, Vector3>.Invoke("hitGoalTrigger", 0, 2, ball.transform.position);
		Messenger<int, int, Vector3>.Invoke("hitGoalTrigger", 2, 2, ball.transform.position);
		Frames(3, 0.25f);
		Assert.DoesNotContain(EngineHost.Log, line => line.StartsWith("Exception"));
		Assert.True(stars.orderedStarList[0].activeSelf && stars.orderedStarList[1].activeSelf);
	}

	[Fact]
	public void GoalArrayAlternatesGoalsAndHidesThemForASuperball()
	{
		GoalArray goals = Goals();
		// With switchInterval 1, four 0.25-second frames are enough for a swap; after the next
		// four a different goal is lit, while the first goal's tile is still showing.
		Frames(4, 0.25f);
		GameObject first = Lit(goals);
		GameObject tile = first.GetComponent<GoalSegment>().dependentObjects[0];
		Frames(4, 0.25f);
		Assert.NotSame(first, Lit(goals));
		Assert.True(tile.activeSelf);
		// SuperBallStarted turns every goal off at once; the tile stays until eight more frames
		// have passed.
		Messenger.Invoke("SuperBallStarted");
		Assert.DoesNotContain(goals.goals, g => g.activeSelf);
		Frames(8, 0.25f);
		Assert.False(tile.activeSelf);
		Assert.DoesNotContain(goals.goals, g => g.activeSelf);
		Messenger.Invoke("SuperBallEnded");
		Frames(1, 0.25f);
		Lit(goals);
		// Two of three lit: the goal lit again at the next swap keeps its tiles.
		goals.goals.Add(Goal("GoalC"));
		goals.minGoals = 2;
		goals.maxGoals = 3;
		Frames(11, 0.25f);
		Assert.Equal(2, goals.goals.Count(g => g.activeSelf));
		Assert.All(goals.goals.Where(g => g.activeSelf), g => Assert.True(g.GetComponent<GoalSegment>().dependentObjects[0].activeSelf));
	}

	[Fact]
	public void SixGoalHitsInARowEarnTheAwardUnlessTheBallHitsAWall()
	{
		Keeper();
		// A streak of 99 keeps the wall-ball combo from firing during the twelve hits below.
		GameObject ball = Ball(99);
		GameObject goal = Goal("Goal");
		goal.SetActive(true);
		Frames(1);
		for (int i = 0; i < 5; i++) goal.SendMessage("OnTriggerEnter", ball.collider);
		// The wall collision between the two runs of five resets the count. Five hits after it
		// earn nothing; the sixth earns the award.
		ball.GetComponent<CapMovementPinballCollisionHelper>().OnWallCollision(0, 0, 0);
		for (int i = 0; i < 5; i++) goal.SendMessage("OnTriggerEnter", ball.collider);
		Assert.False(Award(AwardType.HugeGoalSixConsecutive));
		goal.SendMessage("OnTriggerEnter", ball.collider);
		Assert.True(Award(AwardType.HugeGoalSixConsecutive));
	}

	[Fact]
	public void CombosLinkUpRaiseTheScoreComboAndCueTheBaron()
	{
		ScoreData score = Keeper();
		BaronVoiceSystem baron = Baron();
		ComboMonitors();
		KillMonitor();
		PinBarrier a = Baddie(Make("A"), 3), b = Baddie(Make("B"), 1);
		Frames(1);
		// Three hits on A make the links pain, perfect, pain, perfect. B dies from one hit
		// straight after A's death and adds double. The score combo then reads 6, and the Baron
		// plays one of the combo clips.
		a.OnHit(1);
		a.OnHit(1);
		a.OnHit(1);
		b.OnHit(1);
		Assert.Equal(new[] { "pain", "perfect", "pain", "perfect", "double" }, Links());
		Assert.Equal(6, score.currentCombo);
		Assert.StartsWith("combo", Playing(baron));
		Assert.True(Award(AwardType.Hattrick) && Award(AwardType.DoubleDestruction));
	}

	[Theory]
	[InlineData("HitEmptyWall")]
	[InlineData("hitGoalTrigger")]
	[InlineData("SuperBallStarted")]
	[InlineData("SuperBallEnded")]
	public void AWallGoalOrSuperballBreaksThePainChainAndThePerfectHit(string msg)
	{
		Keeper();
		ComboMonitors();
		PinBarrier a = Baddie(Make("A"), 3);
		Frames(1);
		a.OnHit(1);
		a.OnHit(1);
		// hitGoalTrigger carries two ints and a position, so it goes through the generic
		// Messenger; the others take no arguments.
		if (msg == "hitGoalTrigger") Messenger<int, int, Vector3>.Invoke(msg, 1, 4, Vector3.zero);
		else Messenger.Invoke(msg);
		a.OnHit(1);
		// Without the break, a third hit would link pain and perfect, as in the test above.
		Assert.Empty(Links());
	}

	[Fact]
	public void KillsFurtherApartThanTheGapMakeNoMultiKill()
	{
		Keeper();
		KillMonitor();
		PinBarrier[] bs = Baddies(3, 1);
		Frames(1);
		bs[0].OnHit(1);
		// Five 0.25-second frames make a 1.25-second gap, over the 1-second killTimeGap, so bs[0]
		// and bs[1] make no link. bs[2] dies straight after bs[1] and makes a double.
		Frames(5, 0.25f);
		bs[1].OnHit(1);
		Assert.Empty(Links());
		bs[2].OnHit(1);
		Assert.Equal(new[] { "double" }, Links());
	}

	[Fact]
	public void SuperballKillsLinkUpButEarnNoKillAward()
	{
		Keeper();
		KillMonitor();
		PinBarrier[] bs = Baddies(3, 1);
		Frames(1);
		Messenger.Invoke("SuperBallStarted");
		bs[0].OnHit(1);
		bs[1].OnHit(1);
		// The third kill comes through the superball message and adds a superball link. The double
		// still links, but DoubleDestruction is not unlocked during a superball.
		Messenger<PinBarrier>.Invoke("KilledBarrierViaSuperball", bs[2]);
		Assert.Equal(new[] { "double", "superball" }, Links());
		Assert.False(Award(AwardType.DoubleDestruction));
	}

	[Fact]
	public void BaronTauntsAtStartOnEveryThirdKillAndAtDeath()
	{
		BaronVoiceSystem baron = Baron();
		Make("Voice").AddComponent<ComboVoiceListener>();
		Stars(1);
		PinBarrier[] bs = Baddies(3, 1);
		// Seventeen 0.25-second frames lead up to the start taunt; the 2-second frame after it
		// lets the taunt finish.
		Frames(17, 0.25f);
		Assert.Equal("start", Playing(baron));
		Frames(1, 2f);
		bs[0].OnHit(1);
		bs[1].OnHit(1);
		Assert.Null(Playing(baron));
		bs[2].OnHit(1);
		Assert.StartsWith("combo", Playing(baron));
		Messenger.Invoke("PlayerCrashedAndBurned");
		Assert.Equal("death", Playing(baron));
	}

	// A kill on its margin while the Baron talks is skipped; the margins run 3, 6, 11, then 10 for good.
	[Fact]
	public void BaronTauntsOnKillMarginsOnlyWhenQuiet()
	{
		BaronVoiceSystem baron = Baron();
		Frames(1);
		Messenger.Invoke(BaronVoiceSystem.MSG_SPAWN);
		for (int k = 1; k <= 3; k++) Messenger.Invoke(BaronVoiceSystem.MSG_KILL);
		Assert.Equal("start", Playing(baron));
		Frames(1, 2f);
		List<int> taunts = new List<int>();
		for (int k = 4; k <= 40; k++) if (Say(baron, BaronVoiceSystem.MSG_KILL) != null) taunts.Add(k);
		Assert.Equal(new[] { 6, 12, 22, 30, 40 }, taunts);
	}

	[Fact]
	public void BaronDealsFromRefilledDecksAndCheersTheCrowdOnce()
	{
		BaronVoiceSystem baron = Baron();
		Frames(1);
		// Eleven combo cues produce three taunts, because cues that arrive while a clip plays give
		// null. The first two picks differ since the deck holds two clips.
		List<string> combos = Enumerable.Range(0, 11).Select(i => Say(baron, BaronVoiceSystem.MSG_COMBO)).Where(s => s != null).ToList();
		Assert.Equal(3, combos.Count);
		Assert.NotEqual(combos[0], combos[1]);
		// The one-clip superball deck is dealt again on the second call, while the crowd taunt
		// plays only on its first call.
		Assert.Equal(new[] { "super", "super", "crowd", null },
			new[] { Say(baron, BaronVoiceSystem.MSG_SUPERBALL), Say(baron, BaronVoiceSystem.MSG_SUPERBALL), Say(baron, BaronVoiceSystem.MSG_CROWD), Say(baron, BaronVoiceSystem.MSG_CROWD) });
	}
}
