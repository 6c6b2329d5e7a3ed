/*
 * On each enable, replaces the chosen local Euler axes with random angles from 0 to 360 and keeps
 * the other axes at their current values.
 */
using UnityEngine;

public class RandomizeRotation : MonoBehaviour {

	public bool randomX;
	public bool randomY;
	public bool randomZ;
	
	void OnEnable(){
		Vector3 euler = transform.localRotation.eulerAngles;
		if(randomX){
			euler.x = Random.Range(0f, 360f);	
		}
		
		if(randomY){
			euler.y = Random.Range(0f, 360f);
		}
		
		if(randomZ){
			euler.z = Random.Range(0f, 360f);	
		}
		
		transform.localRotation = Quaternion.Euler(euler);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
