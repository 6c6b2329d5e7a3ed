using UnityEngine;

public class EnemyMarkerUtil : MonoBehaviour {
	public float enemyRadius =.07f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	private void OnDrawGizmos(){
		// Editor gizmo only; the radius is in world units.
		Gizmos.DrawSphere(this.gameObject.transform.position, enemyRadius);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
