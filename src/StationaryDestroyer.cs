/*
 * Keeps baddies from overlapping. Each enabled instance checks against all the others in a static
 * list when it is enabled and then once a second. When two are closer than twice this collider's
 * radius, one is killed and disabled. _counter counts the frames this component has updated, and
 * it decides which one dies.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PinBarrier))]
[RequireComponent(typeof(CapsuleCollider))]
public class StationaryDestroyer : MonoBehaviour {
		
	private static List<StationaryDestroyer> _allTriggers = new List<StationaryDestroyer>();
	
	private int _counter;
	
	private CapsuleCollider _collider;
	
	void Awake(){
		_collider = GetComponent<CapsuleCollider>();
		_allTriggers.Add(this);
	}
	
	void OnDestroy(){
		_allTriggers.Remove(this);
	}
	
	void Start () {
		InvokeRepeating("CheckCollisions", 1, 1);
	}
	
	void Update () {
		_counter++;
	}
	
	void OnEnable(){
		CheckCollisions();	
	}
	
	void CheckCollisions(){
		if(!enabled){
			return;	
		}
		
		foreach(StationaryDestroyer trigger in _allTriggers){
			if(trigger == this || !trigger.enabled){
				continue;	
			}
			
			Vector3 pos = transform.position;
			
			Vector3 otherPos = trigger.gameObject.transform.position;
			
			Vector3 diff = otherPos - pos;
			
			// The square of twice the radius, so a radius of 0.5 gives 1 and kills within 1 unit.
			float totRadSquared = _collider.radius * 2;
			totRadSquared *= totRadSquared; 
			
			if(diff.sqrMagnitude < totRadSquared){
				//kill self or other based on age compared to self
				
				CheckForKill(trigger);	
			}
		}
	}
	
	void CheckForKill(StationaryDestroyer other){
		if(!enabled){
			return;	
		}
		
		StationaryDestroyer kill = other;
		// The one with more counted frames dies; on a tie, the other one dies.
		if(other._counter < this._counter){
			kill = this;
		}
		
		PinBarrier barrier = kill.gameObject.GetComponent<PinBarrier>();
		barrier.ShowNormalDeath();
		barrier.Kill();
		// Disabling stops the dying instance from checking, or being checked, again before it is
		// destroyed.
		kill.enabled = false;
	}
	
}
