// Stand-in for the NGUI plug-in: widgets (UIWidget, UISprite with its UIAtlas, UILabel) and UIPanel.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour {
	[SerializeField] protected Color mColor = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }

	// Snaps the widget to whole pixels of its parent.
	public virtual void MakePixelPerfect() {
		Transform t = transform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3(Round(pos.x), Round(pos.y), Round(pos.z));
		Vector3 scale = t.localScale;
		t.localScale = new Vector3(Round(scale.x), Round(scale.y), 1f);
	}

	protected static float Round(float f) { return (float)Math.Round(f); }
}

public class UIAtlas : MonoBehaviour {
	[Serializable]
	public class Sprite {
		public string name;
		public Rect outer;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name) {
		foreach (Sprite s in spriteList) if (s.name == name) return s;
		return null;
	}
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;

	// Scales the widget to its atlas sprite's size in pixels (keeping each axis' sign), then snaps it.
	public override void MakePixelPerfect() {
		UIAtlas.Sprite sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sprite == null) return;
		Transform t = transform;
		Vector3 scale = t.localScale;
		t.localScale = new Vector3(Round(sprite.outer.width) * (scale.x < 0f ? -1f : 1f),
			Round(sprite.outer.height) * (scale.y < 0f ? -1f : 1f), 1f);
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3(Round(pos.x), Round(pos.y), Round(pos.z));
	}
}

public class UILabel : UIWidget {
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UIPanel : MonoBehaviour {
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}
