// Stand-in for the 2D Toolkit plug-in: sprite animation (library, clips, tk2dSpriteAnimator, the older tk2dAnimatedSprite), flipping the sprite through its frames on game time.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame {
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
}

[Serializable]
public class tk2dSpriteAnimationClip {
	public enum WrapMode { Loop, Once, Single }

	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour {
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name) {
		foreach (tk2dSpriteAnimationClip c in clips) if (c.name == name) return c;
		return null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	[SerializeField] tk2dSpriteAnimation library;
	[SerializeField] int defaultClipId;
	public bool playAutomatically;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	bool playing;
	bool paused;

	public tk2dSpriteAnimation Library { get { return library; } set { library = value; } }
	public int DefaultClipId { get { return defaultClipId; } set { defaultClipId = value; } }
	public tk2dSpriteAnimationClip DefaultClip {
		get { return library != null && defaultClipId >= 0 && defaultClipId < library.clips.Length ? library.clips[defaultClipId] : null; }
	}
	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public bool Playing { get { return playing; } }
	public bool Paused { get { return paused; } set { paused = value; } }

	public bool IsPlaying(string name) { return playing && currentClip != null && currentClip.name == name; }

	void Start() {
		if (playAutomatically) Play(DefaultClip);
	}

	public void Play() {
		if (currentClip == null) currentClip = DefaultClip;
		Play(currentClip);
	}

	public void Play(string name) {
		tk2dSpriteAnimationClip clip = library != null ? library.GetClipByName(name) : null;
		if (clip == null) Debug.LogError("Unable to find clip named '" + name + "' in library");
		else Play(clip);
	}

	// Starts the clip from its first frame, unless it is already playing.
	public void Play(tk2dSpriteAnimationClip clip) {
		if (clip == null || (playing && clip == currentClip)) return;
		currentClip = clip;
		clipTime = 0f;
		playing = clip.wrapMode != tk2dSpriteAnimationClip.WrapMode.Single;
		SetFrame(0);
	}

	public void Stop() { playing = false; }

	public void StopAndResetFrame() {
		if (currentClip != null) {
			clipTime = 0f;
			SetFrame(0);
		}
		Stop();
	}

	void Update() {
		if (!playing || paused || currentClip == null || currentClip.frames.Length == 0) return;
		clipTime += Time.deltaTime * currentClip.fps;
		int n = currentClip.frames.Length;
		int frame = (int)clipTime;
		if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) frame %= n;
		else if (frame >= n) { frame = n - 1; playing = false; }
		SetFrame(frame);
	}

	void SetFrame(int i) {
		if (i >= currentClip.frames.Length) return;
		tk2dSpriteAnimationFrame f = currentClip.frames[i];
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite == null) return;
		tk2dSpriteCollectionData c = f.spriteCollection != null ? f.spriteCollection : sprite.Collection;
		if (c != null) sprite.SetSprite(c, f.spriteId);
	}
}

public class tk2dAnimatedSprite : tk2dSprite {
	public tk2dSpriteAnimation anim;
	public int clipId;
	public bool playAutomatically;
	tk2dSpriteAnimator _animator;

	public tk2dSpriteAnimator Animator {
		get {
			if (_animator == null) {
				_animator = GetComponent<tk2dSpriteAnimator>();
				if (_animator == null) _animator = gameObject.AddComponent<tk2dSpriteAnimator>();
				_animator.Library = anim;
				_animator.DefaultClipId = clipId;
			}
			return _animator;
		}
	}

	void Start() {
		if (playAutomatically) Animator.Play();
	}

	public void Play() { Animator.Play(); }
	public void StopAndResetFrame() { Animator.StopAndResetFrame(); }
}
