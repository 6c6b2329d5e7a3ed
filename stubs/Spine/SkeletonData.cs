// Stand-in for the Spine runtime: skeleton data (bones, skins, animations with their keyed events), which the host declares in code.
using System;
using System.Collections.Generic;

namespace Spine {
	public class SkeletonData {
		public string Name;
		public List<BoneData> Bones = new List<BoneData>();
		public List<Skin> Skins = new List<Skin>();
		public List<Animation> Animations = new List<Animation>();

		// A bone's parent must be added before it (as in Spine's data, parents come first).
		public BoneData AddBone(string name, string parentName = null) {
			BoneData parent = parentName != null ? FindBone(parentName) : null;
			if (parentName != null && parent == null) throw new ArgumentException("Parent bone not found: " + parentName);
			BoneData b = new BoneData(name, parent);
			Bones.Add(b);
			return b;
		}

		public Skin AddSkin(string name) {
			Skin s = new Skin(name);
			Skins.Add(s);
			return s;
		}

		public Animation AddAnimation(string name, float duration) {
			Animation a = new Animation(name, duration);
			Animations.Add(a);
			return a;
		}

		public BoneData FindBone(string name) { return Bones.Find(b => b.Name == name); }
		public Skin FindSkin(string name) { return Skins.Find(s => s.Name == name); }
		public Animation FindAnimation(string name) { return Animations.Find(a => a.Name == name); }
	}

	public class BoneData {
		public string Name;
		public BoneData Parent;
		public float X, Y, Rotation, ScaleX = 1f, ScaleY = 1f;

		public BoneData(string name, BoneData parent) { Name = name; Parent = parent; }
	}

	public class Skin {
		public string Name;
		public Skin(string name) { Name = name; }
		public override string ToString() { return Name; }
	}

	public class EventData {
		public string Name;
		public EventData(string name) { Name = name; }
		public override string ToString() { return Name; }
	}

	public class Event {
		public EventData Data;
		public Event(EventData data) { Data = data; }
		public override string ToString() { return Data.Name; }
	}

	public class Animation {
		public string Name;
		public float Duration;
		readonly List<float> keyTimes = new List<float>();
		readonly List<EventData> keyEvents = new List<EventData>();

		public Animation(string name, float duration) { Name = name; Duration = duration; }

		// Keys an event at a time within the animation; returns the animation so keys can be chained.
		public Animation AddEvent(float time, string eventName) {
			int i = 0;
			while (i < keyTimes.Count && keyTimes[i] <= time) i++;
			keyTimes.Insert(i, time);
			keyEvents.Insert(i, new EventData(eventName));
			return this;
		}

		// Adds the events keyed in (lastTime, time], wrapping when looping (a lastTime of -1 includes a key at 0).
		public void Apply(float lastTime, float time, bool loop, List<Event> events) {
			if (loop && Duration != 0f) {
				time %= Duration;
				if (lastTime > 0f) lastTime %= Duration;
			}
			if (lastTime > time) {
				Fire(lastTime, float.MaxValue, events);
				lastTime = -1f;
			}
			Fire(lastTime, time, events);
		}

		void Fire(float after, float upTo, List<Event> events) {
			for (int i = 0; i < keyTimes.Count; i++)
				if (keyTimes[i] > after && keyTimes[i] <= upTo) events.Add(new Event(keyEvents[i]));
		}
	}
}
