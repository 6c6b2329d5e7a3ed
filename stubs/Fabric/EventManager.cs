// Stand-in for the Fabric audio plug-in: keeps which events play or are paused on which object and the parameter values; no sound.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
	public enum EventAction { PlaySound, StopSound, PauseSound, UnpauseSound, StopAll }

	public class PostedEvent
	{
		public string eventName;
		public EventAction action;
		public GameObject gameObject;
	}

	public class EventManager
	{
		static EventManager _instance;

		static EventManager()
		{
			EngineHost.OnReset += () => _instance = null;
		}

		public static EventManager Instance
		{
			get { if (_instance == null) _instance = new EventManager(); return _instance; }
		}

		// Every PostEvent call, in order (read by tests and runs).
		public readonly List<PostedEvent> Posted = new List<PostedEvent>();
		// (event, object) -> paused; an entry means the event is playing on that object (null: global).
		readonly Dictionary<(string, GameObject), bool> _playing = new Dictionary<(string, GameObject), bool>();
		readonly Dictionary<(string, string, GameObject), float> _parameters = new Dictionary<(string, string, GameObject), float>();

		public bool PostEvent(string eventName)
		{
			return PostEvent(eventName, EventAction.PlaySound, null);
		}

		public bool PostEvent(string eventName, EventAction eventAction)
		{
			return PostEvent(eventName, eventAction, null);
		}

		public bool PostEvent(string eventName, EventAction eventAction, GameObject parentGameObject)
		{
			if (string.IsNullOrEmpty(eventName)) return false;
			Posted.Add(new PostedEvent { eventName = eventName, action = eventAction, gameObject = parentGameObject });
			var key = (eventName, parentGameObject);
			switch (eventAction)
			{
				case EventAction.PlaySound: _playing[key] = false; break;
				case EventAction.StopSound: _playing.Remove(key); break;
				case EventAction.PauseSound: if (_playing.ContainsKey(key)) _playing[key] = true; break;
				case EventAction.UnpauseSound: if (_playing.ContainsKey(key)) _playing[key] = false; break;
				case EventAction.StopAll: _playing.Clear(); break;
			}
			return true;
		}

		public void SetParameter(string eventName, string parameterName, float value, GameObject parentGameObject)
		{
			// Only stores the value for GetParameter to read back; in Fabric a parameter feeds the
			// event's playing sound, and nothing plays here.
			_parameters[(eventName, parameterName, parentGameObject)] = value;
		}

		static bool Gone(GameObject obj) { return (object)obj != null && obj == null; }

		public bool IsPlaying(string eventName, GameObject obj = null)
		{
			bool paused;
			return !Gone(obj) && _playing.TryGetValue((eventName, obj), out paused) && !paused;
		}

		public bool IsPaused(string eventName, GameObject obj = null)
		{
			bool paused;
			return !Gone(obj) && _playing.TryGetValue((eventName, obj), out paused) && paused;
		}

		public float? GetParameter(string eventName, string parameterName, GameObject obj = null)
		{
			float value;
			return _parameters.TryGetValue((eventName, parameterName, obj), out value) ? value : (float?)null;
		}
	}
}
