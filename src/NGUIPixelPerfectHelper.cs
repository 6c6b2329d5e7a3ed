/*
 * At Awake, calls MakePixelPerfect on this object's UISprite, or on every UISprite in its children
 * when doChildren is set.
 */
using UnityEngine;

public class NGUIPixelPerfectHelper : MonoBehaviour
{
	public	bool	doChildren;
	// Use this for initialization
	void Awake () {
		if(doChildren)
		{
			UISprite[] sprites = this.gameObject.GetComponentsInChildren<UISprite>();
			foreach(UISprite s in sprites)
			{
				FixUISprite(s);
			}
		}
		else
		{
			UISprite sprite = this.gameObject.GetComponent<UISprite>();
			if(sprite != null)
				FixUISprite(sprite);
		}
	}
	
	void FixUISprite(UISprite s)
	{
		GoKitColorUISpriteTransitionComponent comp = s.gameObject.GetComponent<GoKitColorUISpriteTransitionComponent>();
		bool shouldRestoreColor = false;
		Color origColor = s.color;
		
		// When a color transition component is present, the color is taken from that component's
		// starting color and written back after MakePixelPerfect.
		if(comp != null)
		{
			shouldRestoreColor = true;
			origColor = comp.GetStartingColor(s.color);
		}
		
		s.MakePixelPerfect();
		
		if(shouldRestoreColor)
		{
			s.color = origColor;
		}
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
