/*
 * Sets a sprite's alpha from the voice level, scaled by alphaDampener and capped at maxAlpha. It
 * updates only when the level moves by changeThreshold or more.
 */
using UnityEngine;

[RequireComponent(typeof(VoiceVisualizer))]
[RequireComponent(typeof(tk2dSprite))]

public class SpriteAlphaVisualizer : MonoBehaviour {

	public float changeThreshold = .08f;
	public float alphaDampener = 0.3f;
	public float maxAlpha = 0.8f;
	
	private tk2dSprite _sprite;
	private VoiceVisualizer _voice;
	private float _lastVal;
	
	// Use this for initialization
	void Start () {
		_voice = GetComponent<VoiceVisualizer>();
		_sprite = GetComponent<tk2dSprite>();
		// Starting at -1 makes the first non-negative level differ enough to be applied.
		_lastVal = -1;	
	}
	
	void Update () {
		Color newColor = _sprite.color;
		
		float voiceLevel = _voice.CurrentValue;
		
		// With the defaults, a level of 2 gives 0.6, and levels from about 2.67 up stay at 0.8.
		newColor.a = Mathf.Clamp(voiceLevel*alphaDampener, 0, maxAlpha);
		
		if(Mathf.Abs(voiceLevel - _lastVal) >= changeThreshold){
			_sprite.color = newColor;
			_lastVal = voiceLevel;
		}
			
	}
}
