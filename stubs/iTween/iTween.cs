// Stand-in for the iTween plug-in: each call adds an iTween component that tweens its GameObject, then destroys itself.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour, IEngineTicked
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, easeInBack, easeOutBack, easeInOutBack
	}

	static readonly List<iTween> _live = new List<iTween>();

	static iTween()
	{
		EngineHost.OnReset += _live.Clear;
	}

	public string type, method;
	public float time = 1f, delay;
	public EaseType easeType = EaseType.easeOutExpo;
	public bool isLocal, ignoreTimeScale, isRunning, isPaused;
	Hashtable _args;
	float _elapsed;
	int _launchFrame;
	bool _done;
	Vector3 _from, _to;
	Quaternion _startRotation;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2) table.Add(args[i], args[i + 1]);
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }

	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		object from = args["from"];
		if (!args.Contains("onupdate") || from == null || !args.Contains("to") || !(from is float || from is Vector3 || from is Color))
		{
			Debug.LogError("iTween Error: ValueTo() requires an 'onupdate' callback function and a 'from' and 'to' property of type float, Vector3 or Color.");
			return;
		}
		if (!args.Contains("easetype")) args["easetype"] = EaseType.linear;
		Launch(target, args, "value", from.GetType().Name);
	}

	// Pauses the tweens that run on scaled time; those with ignoretimescale keep running.
	public static void PauseWithTimeScaleOnly()
	{
		foreach (iTween t in _live) if (t != null && !t.ignoreTimeScale) t.isPaused = true;
	}

	public static void Resume()
	{
		foreach (iTween t in _live) if (t != null) t.isPaused = false;
	}

	// Keys are made lower case and numbers become floats, as iTween's CleanArgs does.
	static Hashtable Clean(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		if (args == null) return clean;
		foreach (DictionaryEntry entry in args)
		{
			object value = entry.Value;
			if (value is int || value is double || value is long) value = Convert.ToSingle(value);
			clean[entry.Key.ToString().ToLowerInvariant()] = value;
		}
		return clean;
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null) { Debug.LogError("iTween Error: target GameObject is null"); return; }
		args = Clean(args);
		iTween tween = target.AddComponent<iTween>();
		tween._args = args;
		tween.type = type;
		tween.method = method;
		tween._launchFrame = Time.frameCount;
		if (args.Contains("time")) tween.time = (float)args["time"];
		if (args.Contains("delay")) tween.delay = (float)args["delay"];
		object ease = args["easetype"];
		if (ease is string) tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
		else if (ease != null) tween.easeType = (EaseType)ease;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		_live.Add(tween);
	}

	static float In(string family, float t)
	{
		switch (family)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return 1f - (float)Math.Cos(t * Math.PI / 2);
			case "Expo": return (float)Math.Pow(2, 10 * (t - 1));
			case "Circ": return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			default: return t;
		}
	}

	public static float Ease(EaseType type, float t)
	{
		if (t >= 1f) return 1f;
		string name = type.ToString();
		if (name.StartsWith("easeInOut"))
		{
			string f = name.Substring(9);
			return t < 0.5f ? In(f, 2 * t) / 2 : 1f - In(f, 2 - 2 * t) / 2;
		}
		if (name.StartsWith("easeOut")) return 1f - In(name.Substring(7), 1f - t);
		if (name.StartsWith("easeIn")) return In(name.Substring(6), t);
		return t;
	}

	// Runs after LateUpdate; a tween launched during a frame starts counting on the next one.
	void IEngineTicked.EngineTick(float scaledDelta, float unscaledDelta)
	{
		if (_done || isPaused || Time.frameCount == _launchFrame) return;
		float dt = ignoreTimeScale ? unscaledDelta : scaledDelta;
		if (!isRunning)
		{
			delay -= dt;
			if (delay > 0) return;
			dt = -delay;
			delay = 0;
			TweenStart();
			if (_done) return;
		}
		_elapsed += dt;
		float p = time > 0 ? Mathf.Clamp01(_elapsed / time) : 1f;
		Apply(Ease(easeType, p));
		if (p >= 1f)
		{
			Dispose();
			Callback("oncomplete", null);
		}
	}

	void TweenStart()
	{
		Callback("onstart", null);
		if (_done) return;
		if (type != "value")
		{
			foreach (iTween other in _live.ToArray())
				if (other != null && other != this && other.isRunning && other.gameObject == gameObject && other.type == type && other.method == method)
					other.Dispose();
		}
		Transform tr = transform;
		if (type == "move") _from = isLocal ? tr.localPosition : tr.position;
		else if (type == "scale") _from = tr.localScale;
		else if (type == "rotate") _startRotation = tr.localRotation;
		_to = Target(type == "move" ? "position" : type == "scale" ? "scale" : "amount", type == "rotate" ? Vector3.zero : _from);
		isRunning = true;
	}

	Vector3 Target(string key, Vector3 v)
	{
		if (_args[key] is Vector3) v = (Vector3)_args[key];
		if (_args.Contains("x")) v.x = (float)_args["x"];
		if (_args.Contains("y")) v.y = (float)_args["y"];
		if (_args.Contains("z")) v.z = (float)_args["z"];
		return v;
	}

	void Apply(float e)
	{
		Transform tr = transform;
		if (type == "move")
		{
			Vector3 v = _from + (_to - _from) * e;
			if (isLocal) tr.localPosition = v; else tr.position = v;
		}
		else if (type == "scale") tr.localScale = _from + (_to - _from) * e;
		else if (type == "rotate") tr.localRotation = _startRotation * Quaternion.Euler(_to * e);
		Callback("onupdate", type == "value" ? Value(_args["from"], _args["to"], e) : null);
	}

	static object Value(object from, object to, float e)
	{
		if (from is float) return (float)from + ((float)to - (float)from) * e;
		if (from is Vector3) return (Vector3)from + ((Vector3)to - (Vector3)from) * e;
		Color a = (Color)from, b = (Color)to;
		return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
	}

	// Sends the named callback by SendMessage to <kind>target (default: this object), with the value or <kind>params.
	void Callback(string kind, object value)
	{
		if (!_args.Contains(kind)) return;
		string name = _args[kind] as string;
		if (name == null)
		{
			Debug.LogError("iTween Error: Callback method references must be passed as a String!");
			Dispose();
			return;
		}
		GameObject target = _args.Contains(kind + "target") ? _args[kind + "target"] as GameObject : gameObject;
		if (target == null) return;
		object arg = value ?? _args[kind + "params"];
		if (arg == null) target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
	}

	void Dispose()
	{
		_done = true;
		isRunning = false;
		_live.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		_live.Remove(this);
	}
}
