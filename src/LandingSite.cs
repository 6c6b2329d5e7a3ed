using UnityEngine;

/// <summary>
/// Spawns objToSpawn at this position 1.7 seconds after Start, only once.
/// </summary>
public class LandingSite : MonoBehaviour {

	public GameObject objToSpawn;
	// Use this for initialization
	void Start () {
		Invoke("Spawn", 1.7f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Spawn(){
		GameObject obj = Instantiate(objToSpawn) as GameObject;
		obj.transform.position = gameObject.transform.position;
	}
}
