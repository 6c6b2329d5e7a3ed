// Stand-in for the 2D Toolkit plug-in: sprite collections (tk2dSpriteCollectionData), their sprite definitions and the collection size.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition {
	public enum ColliderType { Unset, None, Box, Mesh }

	public string name;
	public Vector3[] boundsData;
	public Vector3[] positions;
	public Vector3[] normals = new Vector3[0];
	public Vector4[] tangents = new Vector4[0];
	public Vector2[] uvs;
	public int[] indices = new int[] { 0, 3, 1, 2, 3, 0 };
	public Material material;
	[NonSerialized] public Material materialInst;
	public ColliderType colliderType = ColliderType.Unset;
	public Vector3[] colliderVertices;
	public int[] colliderIndicesFwd;
}

public class tk2dSpriteCollectionSize {
	public float orthoSize = 0.5f;
	public float targetHeight = 100f;

	public static tk2dSpriteCollectionSize Explicit(float orthoSize, float targetHeight) {
		tk2dSpriteCollectionSize s = new tk2dSpriteCollectionSize();
		s.orthoSize = orthoSize;
		s.targetHeight = targetHeight;
		return s;
	}

	public static tk2dSpriteCollectionSize Default() { return Explicit(0.5f, 100f); }
	public static tk2dSpriteCollectionSize ForTk2dCamera() { return Explicit(0.5f, 1f); }

	public float UnitsPerPixel { get { return 2f * orthoSize / targetHeight; } }
}

public class tk2dSpriteCollectionData : MonoBehaviour {
	public string spriteCollectionName;
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Material[] materials = new Material[0];
	public Texture[] textures = new Texture[0];
	public bool premultipliedAlpha;

	public int Count { get { return inst.spriteDefinitions.Length; } }

	/// <summary>
	/// The real 2D Toolkit getter can resolve and return a separate platform-specific collection;
	/// this stub always returns itself, after copying each definition's material into any empty
	/// materialInst, and Count reads through it.
	/// </summary>
	public tk2dSpriteCollectionData inst {
		get {
			foreach (tk2dSpriteDefinition d in spriteDefinitions)
				if (d.materialInst == null) d.materialInst = d.material;
			return this;
		}
	}

	public int GetSpriteIdByName(string name) { return GetSpriteIdByName(name, 0); }

	public int GetSpriteIdByName(string name, int defaultValue) {
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i].name == name) return i;
		return defaultValue;
	}

	// One quad sprite per region (texture pixels, origin top-left); each anchor is in pixels from its region's top-left corner.
	public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, string[] names, Rect[] regions, Vector2[] anchors) {
		tk2dSpriteCollectionData sc = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
		sc.spriteCollectionName = "SpriteCollection";
		sc.textures = new Texture[] { texture };
		Material material = new Material();
		material.mainTexture = texture;
		sc.materials = new Material[] { material };
		sc.spriteDefinitions = new tk2dSpriteDefinition[regions.Length];
		float s = size.UnitsPerPixel, tw = texture.width, th = texture.height;
		for (int i = 0; i < regions.Length; i++) {
			Rect r = regions[i];
			Vector2 a = anchors[i];
			float x0 = -a.x * s, x1 = (r.width - a.x) * s, y0 = (a.y - r.height) * s, y1 = a.y * s;
			float u0 = r.x / tw, u1 = (r.x + r.width) / tw, v0 = 1f - (r.y + r.height) / th, v1 = 1f - r.y / th;
			tk2dSpriteDefinition d = new tk2dSpriteDefinition();
			d.name = names[i];
			d.material = material;
			d.positions = new Vector3[] { new Vector3(x0, y0, 0), new Vector3(x1, y0, 0), new Vector3(x0, y1, 0), new Vector3(x1, y1, 0) };
			d.uvs = new Vector2[] { new Vector2(u0, v0), new Vector2(u1, v0), new Vector2(u0, v1), new Vector2(u1, v1) };
			d.boundsData = new Vector3[] { new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f, 0), new Vector3(x1 - x0, y1 - y0, 0) };
			sc.spriteDefinitions[i] = d;
		}
		return sc;
	}
}
