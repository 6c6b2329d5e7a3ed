// Stand-in for the game engine (UnityEngine): legacy Animation with clip states whose time advances, and AudioSource/AudioClip with sample data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip.length; } }
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; speed = 1f; wrapMode = clip.wrapMode; }
	}

	public class Animation : Behaviour, IEngineTicked
	{
		List<KeyValuePair<string, AnimationClip>> _clips = new List<KeyValuePair<string, AnimationClip>>();
		[NonSerialized] List<AnimationState> _states;
		AnimationClip _clip;

		public AnimationClip clip { get { return _clip; } set { _clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			_clips.RemoveAll(p => p.Key == newName);
			_clips.Add(new KeyValuePair<string, AnimationClip>(newName, clip));
			States().RemoveAll(s => s.name == newName);
		}

		// Play states belong to each component (an instantiated copy gets fresh ones from the copied clips).
		List<AnimationState> States()
		{
			if (_states == null) _states = new List<AnimationState>();
			foreach (KeyValuePair<string, AnimationClip> p in _clips)
				if (!_states.Exists(s => s.name == p.Key)) _states.Add(new AnimationState(p.Value, p.Key));
			return _states;
		}

		public AnimationState this[string name] { get { return States().Find(s => s.name == name); } }

		public bool isPlaying { get { return States().Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return _clip != null && Play(_clip.name); }
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in States()) if (s != state) { s.enabled = false; s.time = 0f; }
			state.enabled = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in States()) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in States()) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }

		/// <summary>
		/// Only each state's time and enabled flag change here, and no curve of the clip is applied
		/// to the object. The engine's Animation applies the animated values every frame.
		/// </summary>
		void IEngineTicked.EngineTick(float scaledDelta, float unscaledDelta)
		{
			foreach (AnimationState s in States())
			{
				if (!s.enabled) continue;
				s.time += scaledDelta * s.speed;
				if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever) continue;
				if (s.time >= s.length || s.time < 0f) { s.enabled = false; s.time = 0f; }
			}
		}
	}

	public class AudioClip : Object
	{
		float[] _data = new float[0];
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? samples / (float)frequency : 0f; } }

		/// <summary>
		/// The stream argument is ignored and every sample is allocated up front. In the engine, a
		/// streamed clip is fed through a reader callback.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.channels = Math.Max(1, channels);
			c.frequency = frequency;
			c._data = new float[lengthSamples * c.channels];
			return c;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			int start = offsetSamples * channels;
			if (data == null || start < 0 || start > _data.Length) return false;
			Array.Copy(data, 0, _data, start, Math.Min(data.Length, _data.Length - start));
			return true;
		}

		public bool GetData(float[] data, int offsetSamples)
		{
			int start = offsetSamples * channels;
			if (data == null || start < 0 || start > _data.Length) return false;
			Array.Copy(_data, start, data, 0, Math.Min(data.Length, _data.Length - start));
			return true;
		}

		internal float Sample(int frame, int channel) { return _data[frame * channels + Math.Min(channel, channels - 1)]; }
	}

	// Plays in real time (the engine's audio ignores timeScale), for the clip's length unless it loops.
	public class AudioSource : Behaviour, IEngineTicked
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public float time;
		bool _playing, _paused;

		public bool isPlaying { get { return _playing && !_paused && clip != null; } }

		public void Play()
		{
			if (clip == null) return;
			if (!_paused || !_playing) time = 0f;
			_playing = true;
			_paused = false;
		}
		public void Stop() { _playing = false; _paused = false; time = 0f; }
		public void Pause() { if (_playing) _paused = true; }

		/// <summary>
		/// This stub reads the clip's own samples at the current play time, scaled by volume but
		/// not by pitch. The engine instead returns the latest block of the source's actual output.
		/// </summary>
		public void GetOutputData(float[] samples, int channel)
		{
			bool on = isPlaying && !mute && clip.samples > 0;
			int frame = on ? (int)(time * clip.frequency) : 0;
			for (int i = 0; i < samples.Length; i++)
			{
				int f = frame + i;
				if (on && loop) f %= clip.samples;
				samples[i] = on && f < clip.samples ? clip.Sample(f, channel) * volume : 0f;
			}
		}

		void IEngineTicked.EngineTick(float scaledDelta, float unscaledDelta)
		{
			if (!isPlaying) return;
			time += unscaledDelta * Mathf.Abs(pitch);
			if (time < clip.length) return;
			if (loop && clip.length > 0f) time %= clip.length;
			else Stop();
		}
	}
}
