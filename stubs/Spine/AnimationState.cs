// Stand-in for the Spine runtime: AnimationState, which plays the queued animations of each track and raises their keyed events.
using System;
using System.Collections.Generic;

namespace Spine {
	public class AnimationStateData {
		public SkeletonData SkeletonData;
		public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
	}

	public class TrackEntry {
		public Animation Animation;
		public bool Loop;
		public float Delay, Time, LastTime = -1f, EndTime, TimeScale = 1f;
		public TrackEntry Next;

		public override string ToString() { return Animation.Name; }
	}

	public class AnimationState {
		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
		/// <summary>
		/// Only keyed events are raised by this stub. The Spine runtime's AnimationState also
		/// raises Start, End and Complete for each track, and none of these are declared here.
		/// </summary>
		public event EventDelegate Event;

		public AnimationStateData Data;
		public float TimeScale = 1f;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly List<Event> fired = new List<Event>();

		public AnimationState(AnimationStateData data) { Data = data; }

		public TrackEntry GetCurrent(int trackIndex) {
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public void ClearTrack(int trackIndex) {
			if (trackIndex < tracks.Count) tracks[trackIndex] = null;
		}

		public void ClearTracks() { tracks.Clear(); }

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) {
			return SetAnimation(trackIndex, Find(animationName), loop);
		}

		// Replaces the track's animation and drops what was queued after it.
		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop) {
			TrackEntry entry = NewEntry(animation, loop);
			Expand(trackIndex);
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) {
			return AddAnimation(trackIndex, Find(animationName), loop, delay);
		}

		// Queues after the track's last entry; a delay <= 0 counts from the end of that entry's (first) pass.
		public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay) {
			TrackEntry entry = NewEntry(animation, loop);
			Expand(trackIndex);
			TrackEntry last = tracks[trackIndex];
			if (last != null) {
				while (last.Next != null) last = last.Next;
				last.Next = entry;
			}
			else tracks[trackIndex] = entry;
			// The Spine runtime also subtracts the mix duration that AnimationStateData sets
			// between the two animations. This stub has no mixing, so a delay of 0 starts the
			// entry exactly at the last entry's EndTime.
			if (delay <= 0f) delay = last != null ? delay + last.EndTime : 0f;
			entry.Delay = delay;
			return entry;
		}

		public void Update(float delta) {
			delta *= TimeScale;
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry entry = tracks[i];
				if (entry != null) Advance(i, entry, delta * entry.TimeScale);
			}
		}

		// Advances the entry, raises its events, and hands over to the next queued entry once its delay is reached.
		void Advance(int trackIndex, TrackEntry entry, float delta) {
			while (true) {
				float last = entry.LastTime;
				entry.Time += delta;
				entry.LastTime = entry.Time;
				TrackEntry next = entry.Next;
				bool handOver = next != null && entry.Time >= next.Delay;
				float upTo = handOver ? next.Delay : entry.Time;
				if (!entry.Loop && upTo > entry.EndTime) upTo = entry.EndTime;
				fired.Clear();
				entry.Animation.Apply(last, upTo, entry.Loop, fired);
				Event[] events = fired.ToArray();
				foreach (Event e in events) {
					if (Event != null) Event(this, trackIndex, e);
					if (GetCurrent(trackIndex) != entry) return;
				}
				if (!handOver) {
					if (next == null && !entry.Loop && entry.Time >= entry.EndTime) tracks[trackIndex] = null;
					return;
				}
				delta = Math.Min(entry.Time - next.Delay, delta);
				tracks[trackIndex] = next;
				entry = next;
			}
		}

		Animation Find(string animationName) {
			Animation animation = Data.SkeletonData.FindAnimation(animationName);
			if (animation == null) throw new ArgumentException("Animation not found: " + animationName);
			return animation;
		}

		TrackEntry NewEntry(Animation animation, bool loop) {
			if (animation == null) throw new ArgumentNullException("animation");
			TrackEntry e = new TrackEntry();
			e.Animation = animation;
			e.Loop = loop;
			e.EndTime = animation.Duration;
			return e;
		}

		void Expand(int index) {
			while (tracks.Count <= index) tracks.Add(null);
		}
	}
}
