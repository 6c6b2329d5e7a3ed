/*
 * Drives a Spine skeleton through spawn, damage and low-health looks, and speeds up an optional
 * spike spinner on each hit. Start queues the spawn clip and then a looping idle, and subscribes
 * to Spine events; OnDestroy unsubscribes.
 */
using UnityEngine;

public class BumperBaddieStateMachine : MonoBehaviour {

	public SkeletonAnimation skeletonAnim;

	public RotationAnimationHelper spikeLooper;
	private float originalSpinSpeed;
	public float spikeLoopSpeedIncreaseFactor = 5f;

	void OnDestroy () {
		skeletonAnim.state.Event -= SpineEvent;
	}

	// Use this for initialization
	void Start () {
		if ( spikeLooper != null ){
			originalSpinSpeed = spikeLooper.zSpeed;
		}
		skeletonAnim.state.Event += SpineEvent;
		skeletonAnim.state.AddAnimation(0,"spawn", false, 0);
		skeletonAnim.state.AddAnimation(0,"idleColor", true, 0);
	}

	public void SpineEvent(Spine.AnimationState state, int trackIndex, Spine.Event e){
		// When the spawn clip fires spawnFinished, the object announces itself on
		// BaddieSpawnFinished.
		if ( e.Data.Name == "spawnFinished" ) {
			Messenger<GameObject>.Invoke("BaddieSpawnFinished", gameObject );
		}
	}

	public void OnHit(int hpLeft ) {
		skeletonAnim.state.SetAnimation(0,"dmg",false);
		SpinSpikes();
		// Cancelling first makes each hit restart the 1.15 second window, so rapid hits keep the
		// spikes fast.
		CancelInvoke("ResetSpinner");
		Invoke("ResetSpinner", 1.15f);

		// At zero hp or below no idle is queued, so dmg stays the last clip.
		if ( hpLeft > 2 ) {
			skeletonAnim.state.AddAnimation(0,"idleColor", true, 0);
		}
		else if (hpLeft == 2 ){
			On2HitsLeft();
			skeletonAnim.state.AddAnimation(0,"2leftIdle", true, 0);
		}
		else if ( hpLeft == 1 ){
			On1HitLeft();
			skeletonAnim.state.AddAnimation(0,"1leftIdle", true, 0);
		}
	}
	
	public void On2HitsLeft(){
		skeletonAnim.skeleton.SetSkin("2left");
		skeletonAnim.skeleton.SetSlotsToSetupPose();
	}
	
	public void On1HitLeft(){
		skeletonAnim.skeleton.SetSkin("1left");
		skeletonAnim.skeleton.SetSlotsToSetupPose();
	}

	void ResetSpinner () {
		if ( spikeLooper != null ){
			spikeLooper.zSpeed = originalSpinSpeed;
		}
	}
	void SpinSpikes () {
		if ( spikeLooper != null ){
			// With zSpeed 90 and factor 5, the spikes spin at 450 until ResetSpinner.
			spikeLooper.zSpeed = originalSpinSpeed * spikeLoopSpeedIncreaseFactor;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
