// Stand-in for the Spine runtime's engine components: SkeletonDataAsset (the skeleton's data, declared by the host), SkeletonComponent (holds a Skeleton) and SkeletonAnimation (runs its AnimationState each frame).
using UnityEngine;

public class SkeletonDataAsset : Object {
	readonly Spine.SkeletonData data = new Spine.SkeletonData();

	public Spine.SkeletonData GetSkeletonData(bool quiet) { return data; }
}

public class SkeletonComponent : MonoBehaviour {
	static readonly Spine.SkeletonData noData = new Spine.SkeletonData();
	public SkeletonDataAsset skeletonDataAsset;
	public float timeScale = 1f;
	Spine.Skeleton _skeleton;

	// Built against the asset's data on first use, and rebuilt when the asset is replaced.
	public Spine.Skeleton skeleton { get { EnsureInitialized(); return _skeleton; } }

	protected Spine.SkeletonData SkeletonData { get { return skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : noData; } }

	protected void EnsureInitialized() {
		if (_skeleton == null || _skeleton.Data != SkeletonData) Initialize();
	}

	protected virtual void Initialize() {
		_skeleton = new Spine.Skeleton(SkeletonData);
	}

	protected virtual void Awake() {
		_skeleton = null;
		EnsureInitialized();
	}

	public virtual void Update() {
		EnsureInitialized();
		UpdateSkeleton(Time.deltaTime * timeScale);
		_skeleton.UpdateWorldTransform();
	}

	protected virtual void UpdateSkeleton(float deltaTime) {
		_skeleton.Update(deltaTime);
	}
}

public class SkeletonAnimation : SkeletonComponent {
	public bool loop;
	[SerializeField] string _animationName;
	Spine.AnimationState _state;

	public Spine.AnimationState state { get { EnsureInitialized(); return _state; } }

	// Setting it plays that animation on track 0 (with loop), replacing what plays there.
	public string AnimationName {
		get { Spine.TrackEntry e = state.GetCurrent(0); return e == null ? null : e.Animation.Name; }
		set {
			if (value == AnimationName) return;
			_animationName = value;
			if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
			else state.SetAnimation(0, value, loop);
		}
	}

	protected override void Initialize() {
		base.Initialize();
		_state = new Spine.AnimationState(new Spine.AnimationStateData(SkeletonData));
		if (!string.IsNullOrEmpty(_animationName)) _state.SetAnimation(0, _animationName, loop);
	}

	protected override void UpdateSkeleton(float deltaTime) {
		_state.Update(deltaTime);
		base.UpdateSkeleton(deltaTime);
	}
}
