/*
 * On Start, optionally snaps the local scale to fromScale, then has iTween scale the object to
 * toScale over time seconds, after delay, with the chosen easing.
 */
using UnityEngine;

public class ScaleiTweenHelper : MonoBehaviour {
	public float delay;
	public Vector3 fromScale = Vector3.one;
	public Vector3 toScale = Vector3.one;
	public iTween.EaseType easeType = iTween.EaseType.easeOutCubic;
	public float time = 1f;
	public bool initialzeAtFromScale = true;
	// Use this for initialization
	void Start () {
		// When initialzeAtFromScale is false, the tween starts from whatever scale the object
		// already has.
		if(initialzeAtFromScale){
			this.gameObject.transform.localScale = fromScale;
		}
		iTween.ScaleTo(this.gameObject, iTween.Hash("time", time, 
                                                    "delay", delay,
                                                    "easetype", easeType, 
                                                    "scale", toScale));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
