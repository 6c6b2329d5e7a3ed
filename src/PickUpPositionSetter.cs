/*
 * While enabled, moves each pick-up announced by "pickUp_created" onto the first remaining marker
 * in positions and destroys that marker; it disables itself once every marker is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUpPositionSetter : MonoBehaviour {
	public List<GameObject> positions;
	void OnEnable(){
		Messenger<GameObject>.AddListener("pickUp_created", OnPickUpSpawned);
	}
	
	void OnDisable(){
		Messenger<GameObject>.RemoveListener("pickUp_created", OnPickUpSpawned);
	}
	
	private void OnPickUpSpawned(GameObject obj){
		// A pick-up that arrives when no markers are left keeps its own position.
		if(positions.Count > 0){
			GameObject newPos = positions[0];
			positions.Remove(newPos);
			obj.transform.position = newPos.transform.position;
			Destroy(newPos);
			if(positions.Count == 0){
				this.enabled = false;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
