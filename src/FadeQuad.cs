/*
 * After delay seconds, fades the mesh material's alpha from its starting value to zero over
 * fadeTime, restoring the colour and restarting both timers on each enable.
 */
using UnityEngine;

public class FadeQuad : MonoBehaviour {
	
	private float timeLeft = 0f;
	private float delayLeft = 0f;
	private MeshRenderer _mesh;
	private Color _origColor;
	public float fadeTime = 1f;
	public float delay = .5f;
	// Use this for initialization
	void Start () {
		_mesh = GetComponent<MeshRenderer>();
		delayLeft = delay;
		timeLeft = fadeTime;
		_origColor = _mesh.material.color;
	}
	
	void OnEnable () {
		delayLeft = delay;
		timeLeft = fadeTime;
		if(_mesh){
			_mesh.material.color = _origColor;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(delayLeft > 0f){
			delayLeft -= TimeManager.deltaTime;
		}else{
			timeLeft -= TimeManager.deltaTime;
			// With fadeTime 1 and timeLeft 0.25, percentTime is 0.75 and alpha is a quarter of the
			// original; after the fade ends, Lerp clamps it to 0.
			float percentTime = 1f - (timeLeft/fadeTime); //normalized elapsed fade time
			float alpha = Mathf.Lerp(_origColor.a, 0, percentTime);
			Color nc = _mesh.material.color;
			nc.a = alpha;
			_mesh.material.color = nc;
			
		}
	}
}
