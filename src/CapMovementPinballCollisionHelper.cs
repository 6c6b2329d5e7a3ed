/*
 * Counts how many times in a row the ball hits the same goal segment; once the count reaches
 * wallBallTriggerCount, it awards a wall-ball bonus, a combo link and a shockwave.
 */
using UnityEngine;

public class CapMovementPinballCollisionHelper : CapMovementCollisionHelper {

	public int wallBallTriggerCount;
	public string wallBallComboName;

	private GoalSegment _lastSegment;
	private int _hits;

	public void OnWallGoalHit ( GoalSegment segment ) {
		// With a trigger count of 3, three hits on A fire the bonus, and each later hit on A fires
		// it again; a hit on B resets the count to 0, not 1.
		if( _lastSegment == segment  || _lastSegment == null ) {
			_hits++;
		} else {
			//start over
			_hits = 0;
		}
		_lastSegment = segment;
		
		if ( _hits >= wallBallTriggerCount ) {
			Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, PinballScoreKeeper.wallBallBonusValue, gameObject.transform.position );
			ComboMonitor.Instance.AddLink( new ComboChainLink( wallBallComboName  ) );
			Messenger<Vector3>.Invoke("CreateShockwave", gameObject.transform.position);
		}
	}

	public override void OnWallCollision (float x, float y, float z){
		base.OnWallCollision (x, y, z);
		// A plain wall hit clears the streak and broadcasts HitEmptyWall, which resets GoalSegment
		// counters.
		_hits = 0;
		_lastSegment = null;
		Messenger.Invoke("HitEmptyWall");
	}
}
