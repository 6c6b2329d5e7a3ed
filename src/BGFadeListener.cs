/*
 * Fades a group of tk2d sprites in and out by tweening the alpha of CurrentColor over 0.5 s
 * through Go.addTween. Each tween step runs the property setter, which pushes the new alpha onto
 * this object's sprite and all child sprites. FadeIn and FadeOut are guarded by _visible, so a
 * repeated call does nothing.
 */
using UnityEngine;

public class BGFadeListener : MonoBehaviour {
	Color currentColor = Color.white;
	/// <summary>
	/// Starts true, so a first FadeIn on a fresh object returns at once; only a FadeOut can change
	/// the state first.
	/// </summary>
	bool _visible = true;
	
	public Color CurrentColor {
		get {
			return currentColor;
		}
		set {
			currentColor = value;
			ChangeChildrenColors();
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void FadeIn() {
		if (_visible == true) {
			return;
		}
		_visible = true;
		gameObject.SetActive(true);
		// The tween reaches its target through the string "CurrentColor", so the property name and
		// this string must match for the fade to run.
		ColorTweenProperty colorProperty = new ColorTweenProperty("CurrentColor", new Color(1.0f, 1.0f, 1.0f, 1.0f), false);
        GoTweenConfig config = new GoTweenConfig();
        config.addTweenProperty( colorProperty );
        GoTween tween = new GoTween( this, 0.5f, config, null );
        Go.addTween(tween);
	}
	
	public void FadeOut() {
		if (_visible == false) {
			return;
		}
		_visible = false;
		ColorTweenProperty colorProperty = new ColorTweenProperty("CurrentColor", new Color(1.0f, 1.0f, 1.0f, 0.0f), false);
        GoTweenConfig config = new GoTweenConfig();
        config.addTweenProperty( colorProperty );
        GoTween tween = new GoTween( this, 0.5f, config, FinishedFadeOut );
        Go.addTween(tween);
	}
	
	/// <summary>
	/// Deactivates only after the 0.5 s fade finishes, unless a FadeIn came in the meantime.
	/// FadeIn reactivates the object.
	/// </summary>
	void FinishedFadeOut(AbstractGoTween tween) {
		if (_visible == false) {
			this.gameObject.SetActive(false);	
		}
	}
	
	void ChangeChildrenColors() {
		tk2dSprite sprite = this.gameObject.GetComponent<tk2dSprite>();
		if (sprite != null) {
			sprite.color = SetColorHelper(sprite.color);
		}
		
		tk2dSprite[] childSprites = this.gameObject.GetComponentsInChildren<tk2dSprite>();
		foreach(tk2dSprite child in childSprites) {
			child.color = SetColorHelper(child.color);
		}
	}
	
	/// <summary>
	/// Only alpha is taken from currentColor, and each sprite keeps its own RGB. Example: a sprite
	/// at (1, 0, 0, 1) with currentColor.a 0.4 becomes (1, 0, 0, 0.4).
	/// </summary>
	Color SetColorHelper(Color origColor) {
		origColor.a = currentColor.a;
		return origColor;
	}
}
