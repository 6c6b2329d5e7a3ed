/*
 * Gives a baddie health, spawn gating and death handling, and keeps a static list of every enabled
 * instance for other code to search. The behaviours in turnOnAfterSpawn and the collider stay off
 * until a "BaddieSpawnFinished" message names this object. Each OnHit lowers health, informs the
 * state machine and broadcasts "BaddieHit". When health reaches zero or below, it also sends score
 * and kill messages, shows the death effect and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class PinBarrier : MonoBehaviour {

	public int health = 5;
	public GameObject normalDeathPrefab;
	
	public List<MonoBehaviour> turnOnAfterSpawn;
	
	private static List<PinBarrier> _allBarriers = new List<PinBarrier>();
	public static List<PinBarrier> AllBarriers{
		get{
			return _allBarriers;	
		}
	}
	
	private BumperBaddieStateMachine _fsm;
	private int _startingHealth;
	private Transform _trans;
	private bool _spawned;
	
	public bool IsSpawned{
		get{
			return _spawned;	
		}
	}
	
	void OnEnable(){
		_spawned = false;
		_allBarriers.Add(this);
		Messenger<GameObject>.AddListener("BaddieSpawnFinished", OnFinishedSpawn);
		
		// Fires only on the enable that brings the count to exactly five, not on enables beyond
		// it.
		if(_allBarriers.Count == 5){
			Messenger.Invoke(BaronVoiceSystem.MSG_CROWD);
		}
	}
	
	void OnDisable(){
		// This removal also covers destruction, because Unity disables a component before
		// destroying it.
		_allBarriers.Remove(this);
		Messenger<GameObject>.RemoveListener("BaddieSpawnFinished", OnFinishedSpawn);
	}
	
	void OnFinishedSpawn(GameObject obj){
		if(obj == this.gameObject){
			foreach(MonoBehaviour behavior in turnOnAfterSpawn){
				behavior.enabled = true;
			}
			
			gameObject.collider.enabled = true;
			
			_spawned = true;
		}
	}
		
	// Use this for initialization
	void Start () {
		_trans = transform;
		// The inspector health is taken as the unhurt value, which OnHit compares against to tell
		// a first hit.
		_startingHealth = health;
		_fsm = GetComponent<BumperBaddieStateMachine>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnHit(int dmg){
		// Taken before damage so that listeners learn whether this hit landed on an unhurt baddie.
		bool isFresh = health == _startingHealth;
		
		health -= dmg;
		
		_fsm.OnHit(health);
		
		Messenger<PinBarrier, bool>.Invoke("BaddieHit", this, isFresh);
		
		// Overkill still counts: health 1 hit for 3 leaves -2 and dies.
		if(health <= 0){
			Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, PinballScoreKeeper.pinBarrierValue, _trans.position);
			
			Messenger<PinBarrier>.Invoke("KilledBarrier", this);
			Messenger.Invoke(PinballScoreKeeper.MSG_KILLEDBADDIE);
			
			ShowNormalDeath();
			Kill();
		}
	}
	
	public void ShowNormalDeath(){
		EventManager.Instance.PostEvent("boss/vinnvinn/death_short", EventAction.PlaySound, this.gameObject);
		Instantiate(normalDeathPrefab, transform.position, normalDeathPrefab.transform.rotation);
	}
	
	public float SquareDistanceTo(Vector3 pos){
		return (_trans.position - pos).sqrMagnitude;	
	}
	
	public bool InAngleRange(Vector3 startVec, Vector3 pos, float angleRange){
		Vector3 targetVec = (_trans.position - pos);
		// Vector3.Angle returns 0 to 180 degrees, so an angleRange of 30 accepts a barrier within
		// 30 degrees of startVec on either side.
		float angle = Vector3.Angle(startVec, targetVec);
	
		if(angle <= angleRange){
			return true;
		}
		return false;
	}
	
	public void Kill(){
		Destroy(this.gameObject);
	}
}
