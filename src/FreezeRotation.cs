/*
 * Holds the world rotation at identity, not at the starting rotation, by resetting it in
 * LateUpdate each frame after Update has run.
 */
using UnityEngine;

public class FreezeRotation : MonoBehaviour {

    Transform _trans;
    Quaternion _origin;
	// Use this for initialization
	void Start () {
        _origin = Quaternion.identity;
        _trans = gameObject.transform;	
	}
	void LateUpdate() {
        _trans.rotation = _origin;   
    }
}
