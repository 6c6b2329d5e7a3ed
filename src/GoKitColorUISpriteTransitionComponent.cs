using UnityEngine;

/// <summary>
/// Screen transition that tweens its UISprite's colour with GoKit, through CurrentColor.
/// </summary>
[AddComponentMenu("SYVEVO/UI/GoKitColorUISpriteTransition")]
public class GoKitColorUISpriteTransitionComponent : WidgetBaseTransition
{
	public	float	colorInTime = 1;
	public	Color	colorInStart = Color.white;
	public	Color	colorInEnd = Color.white;
	
	public	float	colorOutTime = 1;
	public	Color	colorOutStart = Color.white;
	public	Color	colorOutEnd = Color.white;
	
	/// <summary>
	/// GoKit tweens this property by the name "CurrentColor".
	/// </summary>
	public Color CurrentColor
	{
		get { return GetComponent<UISprite>().color; }
		set { GetComponent<UISprite>().color = value; }
	}
	
	/// <summary>
	/// The colour the in-transition starts from, or current when there is none.
	/// </summary>
	public Color GetStartingColor(Color current)
	{
		if(transitionInEnabled)
			return colorInStart;
		return current;
	}
	
	protected override void OnTransitionInStart()
	{
		CurrentColor = colorInStart;
	}
	
	protected override void _TransitionIn()
	{
		StartTween(colorInStart, colorInEnd, colorInTime);
	}
	
	protected override void _TransitionOut()
	{
		StartTween(colorOutStart, colorOutEnd, colorOutTime);
	}
	
	void StartTween(Color from, Color to, float time)
	{
		CurrentColor = from;
		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(new ColorTweenProperty("CurrentColor", to, false));
		Go.addTween(new GoTween(this, time, config, null));
	}
	
	protected override float _GetTransInTime()
	{
		return colorInTime;
	}
	
	protected override float _GetTransOutTime()
	{
		return colorOutTime;
	}
}
