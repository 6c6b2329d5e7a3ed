/*
 * Exercises gameplay components in four groups: followers, the tutorial trigger, object lifetime
 * with pooling and effects, and screen and arena geometry. Each test builds objects with Make and
 * At, advances the engine with Frames at a fixed delta, and checks positions, activity,
 * destruction or component state. Components whose fields must be set before they wake are added
 * to inactive objects, which are activated afterwards. Destroyed objects are checked by comparing
 * them to null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Arena jobs 19-22: followers, the tutorial trigger, object lifetime and effects, screen and arena geometry.
public class ArenaTests : EngineTest
{
	/// <summary>
	/// The object is named after the component type, so a test can find it again with
	/// GameObject.Find(typeof(T).Name), as the FollowObjectScript check does.
	/// </summary>
	static T At<T>(float x, float y) where T : Component
	{
		GameObject g = Make(typeof(T).Name);
		g.transform.position = new Vector3(x, y, 0);
		return g.AddComponent<T>();
	}

	/// <summary>
	/// Only PoolSpriteAnimator and PooledAnimatedSprite are added here. The tk2dAnimatedSprite and
	/// tk2dSpriteAnimator are fetched with GetComponent, so this helper relies on those components
	/// being present once PooledAnimatedSprite is added.
	/// </summary>
	static tk2dSpriteAnimator Pooled(tk2dSpriteAnimation library)
	{
		GameObject g = Make("Pooled");
		g.AddComponent<PoolSpriteAnimator>();
		tk2dAnimatedSprite s = g.AddComponent<PooledAnimatedSprite>().GetComponent<tk2dAnimatedSprite>();
		s.anim = library;
		s.playAutomatically = true;
		return g.GetComponent<tk2dSpriteAnimator>();
	}

	[Fact]
	public void FollowersChaseThePlayerAndTheirTargets()
	{
		// The player sits at the origin, the point the walker, damped, pushed and baddie objects
		// are all placed four units away from.
		GameObject player = Make("Player", "Player");
		player.AddComponent<SphereCollider>();
		CameraFollowPlayer cam = Make("Camera", "MainCamera").AddComponent<CameraFollowPlayer>();
		cam.gameObject.AddComponent<Camera>();
		GameObject item = Make("Item", "pickUp");
		item.transform.position = new Vector3(0, 3, 0);
		item.transform.rotation = Quaternion.Euler(0, 0, 30);
		FollowPlayer walker = At<FollowPlayer>(4, 0);
		FollowWithDampening damped = At<FollowWithDampening>(0, -4);
		damped.followPlayer = true;
		damped.dampening = 0.5f;
		Rigidbody pushed = At<FollowPlayerWithPhysics>(0, 4).rigidbody;
		pushed.useGravity = false;
		// The baddie is built inactive so that physicsCollider is already set when the component
		// wakes.
		GameObject baddie = Make("Baddie");
		baddie.SetActive(false);
		baddie.transform.position = new Vector3(-4, 0, 0);
		baddie.AddComponent<BaddieFollowPlayerViaPhysics>().physicsCollider = baddie.AddComponent<SphereCollider>();
		baddie.rigidbody.useGravity = false;
		baddie.SetActive(true);
		At<FollowObjectScript>(9, 9).target = item;
		FollowObjectOrientation turner = At<FollowObjectOrientation>(0, 0);
		turner.target = item;
		turner.angleOffset = 90;
		turner.dampeningTime = 1;
		SkeletonDataAsset asset = new SkeletonDataAsset();
		asset.GetSkeletonData(false).AddBone("eye");
		EyeBoneTracker eye = At<EyeBoneTracker>(0, -2);
		eye.skeleton = eye.gameObject.AddComponent<SkeletonAnimation>();
		eye.skeleton.skeletonDataAsset = asset;
		eye.boneName = "eye";
		ItemTypFinderAndFollower finder = At<ItemTypFinderAndFollower>(5, 5);
		finder.itemType = "pickUp";
		// Four frames of 0.25 s make one second of game time.
		Frames(4, 0.25f);
		// The walker starts at x 4 and is expected at x 3, one unit closer to the player after one
		// second.
		Assert.Equal(3f, walker.transform.position.x, 3);
		// The expected -0.25 matches halving the distance to the player once per frame with
		// dampening 0.5: -4, -2, -1, -0.5, -0.25.
		Assert.Equal(-0.25f, damped.transform.position.y, 3);
		Assert.Equal(-10f, pushed.velocity.y, 3);
		Assert.True(baddie.rigidbody.velocity.x > 0 && baddie.transform.position.x > -4);
		// The baddie's collider is expected to be set to ignore the player's collider.
		Assert.True(Physics.GetIgnoreCollision(baddie.collider, player.collider));
		Assert.True(GameObject.Find("FollowObjectScript").transform.position == item.transform.position);
		// The item's z rotation of 30 plus the angleOffset of 90 gives the expected 120 degrees.
		Assert.Equal(120f, turner.transform.eulerAngles.z, 2);
		Assert.Equal(90f, eye.skeleton.skeleton.FindBone("eye").Rotation, 2);
		Assert.True(finder.transform.position == item.transform.position);
		// The camera's target is expected to become the pickUp-tagged item.
		Assert.Same(item, cam.target);
	}

	[Fact]
	public void TutorialShowsOnceTheArenaIsEmptyAndEndsWithTheBomb()
	{
		Make("Bounds", "worldBounds").AddComponent<WorldBoundary>();
		Make("Player", "Player").AddComponent<PlayerControl>();
		Make("Resolver").AddComponent<CollisionResolver>();
		EnemyDotAI dot = Make("Dot").AddComponent<EnemyDotAI>();
		GameObject tutorial = Make("Tutorial"), end = Make("End");
		tutorial.SetActive(false);
		end.SetActive(false);
		EmptyArenaTrigger trigger = Make("Trigger").AddComponent<EmptyArenaTrigger>();
		trigger.dudPrefab = EngineHost.CreatePrefab("Dud");
		trigger.dudPrefab.tag = "dud";
		trigger.tutorial = tutorial;
		trigger.endTutorial = end;
		// Two seconds pass with the enemy still alive, and no dud may appear.
		Frames(4, 0.5f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("dud"));
		// Killing the only enemy leaves the arena empty, which is the condition for the dud.
		CollisionResolver.Instance.KillEnemy(dot, false);
		Frames(6, 0.5f);
		// Within three more seconds exactly one dud exists, but the tutorial is still hidden. The
		// next 0.5 s frame shows it.
		Assert.Single(GameObject.FindGameObjectsWithTag("dud"));
		Assert.False(tutorial.activeSelf);
		Frames(1, 0.5f);
		Assert.True(tutorial.activeSelf);
		Messenger.Invoke("dotBombDefeated");
		// The completion flag is checked without stepping a frame, so it must be stored while the
		// message is handled.
		Assert.Equal(1, PlayerPrefs.GetInt("tutcomplete"));
		Frames(2, 0.5f);
		// Two frames later the end object shows, and the trigger component compares equal to null,
		// so it has been destroyed.
		Assert.True(end.activeSelf && trigger == null);
	}

	[Fact]
	public void LifetimeObjectsGoWhenTheirTimeOrTheGameIsUp()
	{
		Make("Resolver").AddComponent<CollisionResolver>();
		EnemyDotAI enemy = Make("Dot").AddComponent<EnemyDotAI>();
		tk2dSpriteAnimation library = Make("Library").AddComponent<tk2dSpriteAnimation>();
		library.clips = new[] { new tk2dSpriteAnimationClip { name = "spin" } };
		QueuedObjectPooler pooler = Make("Pooler").AddComponent<QueuedObjectPooler>();
		// Three pooled sprites share one library that holds a single clip, "spin".
		tk2dSpriteAnimator[] sprites = Enumerable.Range(0, 3).Select(i => Pooled(library)).ToArray();
		foreach (tk2dSpriteAnimator s in sprites) pooler.AddObj(s.gameObject);
		pooler.AddEnemy(enemy);
		GameObject timed = Make("Timed"), onEnd = Make("OnEnd"), onHit = Make("OnHit");
		timed.AddComponent<DestroyObjectAfterElapsedTime>();
		onEnd.AddComponent<DestroyOnGameEnd>();
		onHit.AddComponent<DestroyOnPlayerHit>();
		At<LandingSite>(2, 3).objToSpawn = EngineHost.CreatePrefab("Dud");
		PickUpPositionSetter setter = Make("Setter").AddComponent<PickUpPositionSetter>();
		GameObject spot = Make("Spot");
		spot.transform.position = new Vector3(5, 5, 0);
		setter.positions = new List<GameObject> { spot };
		Frames(1, 0.25f);
		// After one frame only the last sprite added to the pooler is active, and only that one
		// plays.
		Assert.Equal(new[] { false, false, true }, sprites.Select(s => s.gameObject.activeSelf));
		Assert.True(sprites[2].Playing && !sprites[0].Playing);
		Assert.Empty(CollisionResolver.Instance.allEnemies);
		Frames(1, 0.25f);
		// One more frame destroys both the pooler and its enemy and deactivates the active sprite.
		Assert.True(pooler == null && enemy == null && !sprites[2].gameObject.activeSelf);
		sprites[0].gameObject.SetActive(true);
		// Reactivating a pooled sprite starts playback again without any frame passing.
		Assert.True(sprites[0].Playing);
		GameObject pickUp = Make("PickUp");
		Messenger<GameObject>.Invoke("pickUp_created", pickUp);
		// The pickUp_created message is expected to move the pickup onto the only listed spot and
		// disable the setter.
		Assert.True(pickUp.transform.position == spot.transform.position && !setter.enabled);
		Messenger.Invoke("PlayerCrashedAndBurned");
		Frames(1, 0.25f);
		// A crash removes the DestroyOnPlayerHit object and the spot, and it leaves the
		// DestroyOnGameEnd object in place.
		Assert.True(onHit == null && onEnd != null && spot == null);
		Make("Flow", "GameController").AddComponent<GameFlowControl>().EndGame();
		// Five frames of 0.25 s give the game end, and the timed object's own time, 1.25 s in
		// which to take effect.
		Frames(5, 0.25f);
		Assert.True(onEnd == null && timed == null);
		// The landing site spawns its Dud prefab at its own position, (2, 3, 0).
		Assert.True(GameObject.Find("Dud(Clone)").transform.position == new Vector3(2, 3, 0));
	}

	[Fact]
	public void EffectsFadeScaleTintMaskAndHoldTheirObjects()
	{
		GameObject player = Make("Player", "Player");
		player.AddComponent<SphereCollider>().isTrigger = true;
		player.AddComponent<PlayerColliderControl>();
		PlayerColorControl tint = player.AddComponent<PlayerColorControl>();
		tint.mesh = player.AddComponent<SkinnedMeshRenderer>();
		tint.mesh.sharedMaterial = new Material();
		// The glow sits one unit from the player, inside its radius of 2.
		PlayerColorTrigger glow = At<PlayerColorTrigger>(1, 0);
		glow.targetColor = Color.red;
		((SphereCollider)glow.collider).radius = 2;
		MeshRenderer quad = Make("Quad").AddComponent<MeshRenderer>();
		quad.sharedMaterial = new Material();
		quad.gameObject.AddComponent<FadeQuad>();
		// A fixed seed makes the random rotation repeat on every run.
		Random.seed = 7;
		GameObject spun = Make("Spun");
		spun.SetActive(false);
		spun.AddComponent<RandomizeRotation>().randomZ = true;
		spun.SetActive(true);
		GameObject held = Make("Held");
		held.AddComponent<FreezePosition>();
		held.AddComponent<FreezeRotation>();
		ScaleiTweenHelper grow = Make("Grow").AddComponent<ScaleiTweenHelper>();
		grow.fromScale = Vector3.zero;
		grow.toScale = new Vector3(2, 2, 2);
		grow.time = 0.5f;
		// 1000 samples at 100 Hz make a 10-second clip, and every sample is at full amplitude 1.
		AudioClip laugh = AudioClip.Create("laugh", 1000, 1, 100, false);
		laugh.SetData(Enumerable.Repeat(1f, 1000).ToArray(), 0);
		AudioSource voice = Make("Voice").AddComponent<AudioSource>();
		voice.clip = laugh;
		voice.Play();
		voice.gameObject.AddComponent<SpriteAlphaVisualizer>();
		// The Default size gives 2 × 0.5 / 100 = 0.01 units per pixel. The 100-pixel square
		// anchored at (50, 50) then spans -0.5 to 0.5 on both axes.
		tk2dSpriteCollectionData sheet = tk2dSpriteCollectionData.CreateFromTexture(new Texture2D(100, 100), tk2dSpriteCollectionSize.Default(),
			new[] { "dot" }, new[] { new Rect(0, 0, 100, 100) }, new[] { new Vector2(50, 50) });
		GameObject holder = Make("Holder"), masked = Make("Masked");
		masked.SetActive(false);
		masked.transform.parent = holder.transform;
		// The masked sprite is built inactive under the holder so that its detail texture and
		// collection are set before it wakes.
		tk2dSpriteMasked mask = masked.AddComponent<tk2dSpriteMasked>();
		mask.detailTexture = new Texture2D(200, 200);
		mask.Collection = sheet;
		masked.SetActive(true);
		Frames(1, 0.25f);
		// These changes come after the first frame, so the later frames have to undo them.
		held.transform.position = new Vector3(7, 7, 0);
		held.transform.rotation = Quaternion.Euler(0, 0, 45);
		holder.transform.rotation = Quaternion.Euler(0, 0, 90);
		// uv2 is read before any frame has seen the holder's 90-degree turn. The later value of
		// 0.75 reflects that turn.
		Assert.Equal(1.25f, masked.GetComponent<MeshFilter>().mesh.uv2[3].x, 3);
		Frames(3, 0.25f);
		Assert.Equal(0.75f, masked.GetComponent<MeshFilter>().mesh.uv2[3].x, 3);
		// After four frames, one second in all, the quad's alpha is expected at 0.5.
		Assert.Equal(0.5f, quad.material.color.a, 3);
		Assert.True(spun.transform.rotation != Quaternion.identity);
		Assert.True(held.transform.position == Vector3.zero && held.transform.rotation == Quaternion.identity);
		Assert.True(grow.transform.localScale == new Vector3(2, 2, 2));
		Assert.Equal(0.3f, voice.GetComponent<tk2dSprite>().color.a, 3);
		// The tint's green channel is expected to double from 0.242 to 0.484 over the two frames
		// after the glow is destroyed.
		Assert.Equal(0.242f, tint.mesh.material.color.g, 2);
		Object.Destroy(glow.gameObject);
		Make("Boss").AddComponent<BossSpawnHandler>();
		// Adding BossSpawnHandler turns the player's trigger off at once, with no frame stepped.
		Assert.False(player.collider.isTrigger);
		Frames(2, 0.25f);
		Assert.Equal(0.484f, tint.mesh.material.color.g, 2);
		Messenger.Invoke("dotValueMultipliedPopOut");
		Assert.True(player.collider.isTrigger);
	}

	[Fact]
	public void ScreenAndArenaGeometry()
	{
		// The three flags are read from Screen.width and Screen.height alone. 1136 × 640 counts as
		// retina and wide, and 960 × 640 counts as the three-inch screen.
		Screen.width = 1136;
		Screen.height = 640;
		Assert.True(DeviceInfo.IsRetina && DeviceInfo.IsWideScreen && !DeviceInfo.IsOnThreeInchScreen);
		Screen.width = 960;
		Assert.True(DeviceInfo.IsOnThreeInchScreen && !DeviceInfo.IsWideScreen);
		Screen.height = 600;
		// With the height lowered to 600, the screen no longer counts as retina.
		Assert.False(DeviceInfo.IsRetina);
		WorldBoundary bounds = Make("Bounds", "worldBounds").AddComponent<WorldBoundary>();
		// A zero letterbox cut-off and the given origin set the rectangle that the point and
		// sphere checks use. The asserts expect (0, -3.5) to fall outside it, and a sphere of
		// radius 1 at x -4.5 not to fit.
		bounds.topLetterBoxCutOff = 0;
		bounds.origin = new Vector3(-5, 3, 0);
		Assert.True(bounds.PointInBounds(bounds.GetRandomPositionInBoundary()));
		Assert.False(bounds.PointInBounds(new Vector3(0, -3.5f, 0)));
		Assert.True(bounds.SphereInBounds(Vector3.zero, 1) && !bounds.SphereInBounds(new Vector3(-4.5f, 0, 0), 1));
		Make("Player", "Player").transform.position = new Vector3(1, 2, 0);
		LineCollider line = Make("Line").AddComponent<LineCollider>();
		line.point2 = Make("End");
		Frames(1);
		// After one frame, Point1 is expected to follow the player's position, (1, 2, 0).
		Assert.True(line.Point1 == new Vector3(1, 2, 0));
	}
}
