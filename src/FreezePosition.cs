/*
 * Pins the object to the world position it had at Start by restoring that position in LateUpdate,
 * which runs after every Update in the frame.
 */
using UnityEngine;

public class FreezePosition : MonoBehaviour {

    Transform _trans;
    Vector3 _origin;
	// Use this for initialization
	void Start () {
        _origin = gameObject.transform.position;
        _trans = gameObject.transform;	
	}
	void LateUpdate() {
        _trans.position = _origin;   
    }
}
