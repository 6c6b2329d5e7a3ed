/*
 * Keeps the assigned collider off until a "BaddieSpawnFinished" message names this object, then
 * turns it on; it only listens while enabled, so messages sent earlier are missed.
 */
using UnityEngine;
using Fabric;

public class EnablePhysicsColliderOnSpawn : MonoBehaviour {

	public Collider physicsCollider;
	
	void OnEnable(){
		Messenger<GameObject>.AddListener("BaddieSpawnFinished", OnFinishedSpawn);
	}
	
	void OnDisable(){
		Messenger<GameObject>.RemoveListener("BaddieSpawnFinished", OnFinishedSpawn);
	}
	
	void OnFinishedSpawn(GameObject obj){
		if(obj == this.gameObject){
			physicsCollider.enabled = true;	
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
