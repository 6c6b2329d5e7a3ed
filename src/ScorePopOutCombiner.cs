/*
 * Merges score pop-outs that appear close together into one stacked label. Each enabled instance
 * joins a static list. In Start, a new pop-out takes the values of the others near it, destroys
 * them, and shows its own value with theirs on separate lines.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class ScorePopOutCombiner : MonoBehaviour {

	public int pointValue;
	public float combineRadius = 1;
	
	private static List<ScorePopOutCombiner> _combiners = new List<ScorePopOutCombiner>();
	
	private List<int> values;
	private Transform _trans;
	
	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(transform.position, combineRadius);
	}
	
	void OnEnable(){
		_trans = transform;
		_combiners.Add(this);
	}
	
	void OnDisable(){
		_combiners.Remove(this);
	}
	
	void Start () {
		values = new List<int>();
		
		CombineScores();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void CombineScores(){
		// The square of twice the radius, so a radius of 1 gives 4 and merges pop-outs up to 2
		// units apart.
		float maxDistanceSquared = combineRadius*2 * combineRadius*2;
		
		List<ScorePopOutCombiner> combinables = _combiners.FindAll(x => {return x.SquaredDistanceTo(_trans.position) <= maxDistanceSquared && x != this;});
	
		if(combinables.Count == 0){
			return;
		}
		
		// With its own value 200 and neighbours 50 and then 100, the label reads 200, 50 and 100
		// on three lines.
		foreach(ScorePopOutCombiner combinable in combinables){
			values.Add(combinable.pointValue);
			Destroy(combinable.gameObject);
		}
	
		string newValue = pointValue.ToString();
		foreach(int val in values){
			newValue = newValue + "\n" + val.ToString();
		}
		
		SetPointValue(newValue);
	}
	
	void SetPointValue(string value){
		tk2dTextMesh text = gameObject.GetComponent<tk2dTextMesh>();
		text.text = value;
		
		tk2dTextMesh[] meshes = gameObject.GetComponentsInChildren<tk2dTextMesh>();
		foreach(tk2dTextMesh mesh in meshes){
			mesh.text = value;	
			mesh.Commit();
		}
			
		text.Commit();
	}
	
	float SquaredDistanceTo(Vector3 pos){
		Vector3 tPos = _trans.position;
		
		// Depth is ignored, so only the x and y distance decides merging.
		tPos.z = 0;
		pos.z = 0;
		return (tPos-pos).sqrMagnitude;
	}
	
}
