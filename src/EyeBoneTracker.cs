/*
 * Turns a named Spine skeleton bone to point at the object tagged Player, recomputing the angle in
 * LateUpdate after the frame's other updates. If no player exists at Start, the bone is never
 * touched.
 */
using UnityEngine;

public class EyeBoneTracker : MonoBehaviour {

	public SkeletonComponent skeleton;
	public string boneName;
	
	private GameObject _player;
	private Spine.Bone _eyeBone;
	private Transform _trans;
	private Transform _playerTrans;
	
	// Use this for initialization
	void Start () {
		_trans = transform;
		_player = GameObject.FindGameObjectWithTag("Player");
		
		if(_player == null){
			return;
		}
		
		
		_playerTrans = _player.transform;
		_eyeBone = skeleton.skeleton.FindBone(boneName);
	}
	
	
	
	// Update is called once per frame
	void LateUpdate () {
		if(_playerTrans == null){
			return;	
		}
	
		Vector3 dir = _playerTrans.position - _trans.position;
		// The world-space angle in degrees from this object to the player: a player straight above
		// gives 90, and one straight to the left gives 180.
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		
		_eyeBone.Rotation = angle;
		
		
		_eyeBone.UpdateWorldTransform(false, false); //causes problems without setting.
	}
}
