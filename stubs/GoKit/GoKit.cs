// Stand-in for the GoKit tween plug-in: property tweens advanced each frame by a hidden runner object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Besides Linear only the Sine, Quad, Cubic and Circ families exist here; GoKit's own ease set
/// also has others, such as Expo, Elastic, Back and Bounce.
/// </summary>
public enum GoEaseType { Linear, SineIn, SineOut, SineInOut, QuadIn, QuadOut, QuadInOut, CubicIn, CubicOut, CubicInOut, CircIn, CircOut, CircInOut }

public enum GoTweenState { Running, Paused, Complete, Destroyed }

internal static class GoEasing
{
	static float In(string family, float t)
	{
		switch (family)
		{
			case "Sine": return 1f - (float)Math.Cos(t * Math.PI / 2);
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Circ": return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
			default: return t;
		}
	}

	public static float Ease(GoEaseType type, float t)
	{
		if (t >= 1f) return 1f;
		string name = type.ToString();
		if (name.EndsWith("InOut"))
		{
			string f = name.Substring(0, name.Length - 5);
			return t < 0.5f ? In(f, 2 * t) / 2 : 1f - In(f, 2 - 2 * t) / 2;
		}
		if (name.EndsWith("Out")) return 1f - In(name.Substring(0, name.Length - 3), 1f - t);
		if (name.EndsWith("In")) return In(name.Substring(0, name.Length - 2), t);
		return t;
	}
}

public abstract class AbstractTweenProperty
{
	internal abstract bool validateTarget(object target);
	internal abstract void prepareForUse(object target);
	internal abstract void tick(object target, float easedTime);
}

public class ColorTweenProperty : AbstractTweenProperty
{
	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	readonly string _name;
	readonly Color _end;
	readonly bool _relative;
	Color _start, _diff;

	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false)
	{
		_name = propertyName;
		_end = endValue;
		_relative = isRelative;
	}

	PropertyInfo Prop(object target) { return target.GetType().GetProperty(_name, Flags); }
	FieldInfo Field(object target) { return target.GetType().GetField(_name, Flags); }

	internal override bool validateTarget(object target)
	{
		PropertyInfo p = Prop(target);
		if (p != null) return p.PropertyType == typeof(Color) && p.CanRead && p.CanWrite;
		FieldInfo f = Field(target);
		return f != null && f.FieldType == typeof(Color);
	}

	internal override void prepareForUse(object target)
	{
		PropertyInfo p = Prop(target);
		_start = (Color)(p != null ? p.GetValue(target, null) : Field(target).GetValue(target));
		_diff = _relative ? _end : new Color(_end.r - _start.r, _end.g - _start.g, _end.b - _start.b, _end.a - _start.a);
	}

	internal override void tick(object target, float e)
	{
		Color c = new Color(_start.r + _diff.r * e, _start.g + _diff.g * e, _start.b + _diff.b * e, _start.a + _diff.a * e);
		PropertyInfo p = Prop(target);
		if (p != null) p.SetValue(target, c, null);
		else Field(target).SetValue(target, c);
	}
}

public class ScaleTweenProperty : AbstractTweenProperty
{
	readonly Vector3 _end;
	readonly bool _relative;
	Vector3 _start, _diff;

	public ScaleTweenProperty(Vector3 endValue, bool isRelative = false)
	{
		_end = endValue;
		_relative = isRelative;
	}

	internal override bool validateTarget(object target) { return target is Transform; }

	internal override void prepareForUse(object target)
	{
		_start = ((Transform)target).localScale;
		_diff = _relative ? _end : _end - _start;
	}

	internal override void tick(object target, float e) { ((Transform)target).localScale = _start + _diff * e; }
}

public class GoTweenConfig
{
	internal readonly List<AbstractTweenProperty> tweenProperties = new List<AbstractTweenProperty>();
	internal GoEaseType easeType = GoEaseType.Linear;

	public GoTweenConfig addTweenProperty(AbstractTweenProperty prop) { tweenProperties.Add(prop); return this; }
	public GoTweenConfig scale(float endValue, bool isRelative = false) { return addTweenProperty(new ScaleTweenProperty(new Vector3(endValue, endValue, endValue), isRelative)); }
	public GoTweenConfig setEaseType(GoEaseType type) { easeType = type; return this; }
}

public abstract class AbstractGoTween
{
	public GoTweenState state { get; protected set; }
	public float duration { get; protected set; }
	public float totalElapsedTime { get; protected set; }
	public virtual bool isValid() { return true; }
	public void destroy() { state = GoTweenState.Destroyed; }
	internal int addedFrame = -1;
	// Advances the tween; true once it has ended (completed or destroyed).
	internal abstract bool update(float deltaTime);
}

public class GoTween : AbstractGoTween
{
	public object target { get; private set; }
	readonly List<AbstractTweenProperty> _props = new List<AbstractTweenProperty>();
	readonly GoEaseType _ease;
	readonly Action<AbstractGoTween> _onComplete;
	bool _didInit;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target;
		this.duration = duration;
		_ease = config.easeType;
		_onComplete = onComplete;
		foreach (AbstractTweenProperty p in config.tweenProperties)
		{
			if (target != null && p.validateTarget(target)) _props.Add(p);
			else Debug.LogError("a property failed to validate against the target object and will not be added: " + p.GetType().Name);
		}
		state = GoTweenState.Running;
	}

	// Like GoKit with validateTargetObjectsEachTick: a destroyed engine object ends the tween.
	public override bool isValid()
	{
		UnityEngine.Object u = target as UnityEngine.Object;
		return target != null && ((object)u == null || u != null);
	}

	internal override bool update(float deltaTime)
	{
		if (state == GoTweenState.Paused) return false;
		if (state != GoTweenState.Running) return true;
		if (!isValid()) { destroy(); return true; }
		if (!_didInit)
		{
			_didInit = true;
			foreach (AbstractTweenProperty p in _props) p.prepareForUse(target);
		}
		totalElapsedTime = Math.Min(totalElapsedTime + deltaTime, duration);
		float eased = GoEasing.Ease(_ease, duration > 0 ? totalElapsedTime / duration : 1f);
		foreach (AbstractTweenProperty p in _props) p.tick(target, eased);
		// A tween here makes one pass with no delay and no repeats; GoKit's config can also set a
		// delay and a number of iterations.
		if (totalElapsedTime < duration) return false;
		state = GoTweenState.Complete;
		if (_onComplete != null) _onComplete(this);
		return true;
	}
}

public class Go : MonoBehaviour
{
	static readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();
	static Go _instance;

	static Go()
	{
		EngineHost.OnReset += () => { _tweens.Clear(); _instance = null; };
	}

	public static IList<AbstractGoTween> tweens { get { return _tweens.AsReadOnly(); } }

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween(AbstractGoTween tween)
	{
		if (tween == null || !tween.isValid() || _tweens.Contains(tween)) return;
		if (_instance == null)
		{
			_instance = new GameObject("GoKit").AddComponent<Go>();
			DontDestroyOnLoad(_instance.gameObject);
		}
		tween.addedFrame = Time.frameCount;
		_tweens.Add(tween);
	}

	// A tween added during a frame starts advancing on the next one.
	void Update()
	{
		if (_instance != this) return;
		foreach (AbstractGoTween tween in _tweens.ToArray())
		{
			if (tween.addedFrame == Time.frameCount) continue;
			// Every tween advances here by scaled Time.deltaTime in Update; GoKit can also run a
			// tween in LateUpdate, in FixedUpdate or on unscaled time through its update type.
			if (tween.state == GoTweenState.Complete || tween.state == GoTweenState.Destroyed || tween.update(Time.deltaTime))
				_tweens.Remove(tween);
		}
	}
}
