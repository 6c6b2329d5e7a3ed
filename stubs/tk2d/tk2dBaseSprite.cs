// Stand-in for the 2D Toolkit plug-in: tk2dBaseSprite, the base of every sprite (collection, sprite id, colour, geometry, collider).
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour {
	[SerializeField] tk2dSpriteCollectionData collection;
	protected tk2dSpriteCollectionData collectionInst;
	[SerializeField] protected Color _color = Color.white;
	[SerializeField] protected Vector3 _scale = Vector3.one;
	[SerializeField] protected int _spriteId = 0;
	public BoxCollider boxCollider;
	public MeshCollider meshCollider;
	public Mesh meshColliderMesh;

	public tk2dSpriteCollectionData Collection {
		get { return collection; }
		set { collection = value; collectionInst = value != null ? value.inst : null; }
	}

	public Color color {
		get { return _color; }
		set { if (value != _color) { _color = value; InitInstance(); UpdateColors(); } }
	}

	public Vector3 scale {
		get { return _scale; }
		set { if (value != _scale) { _scale = value; InitInstance(); UpdateVertices(); CreateCollider(); } }
	}

	public int spriteId {
		get { return _spriteId; }
		set {
			InitInstance();
			value = Mathf.Clamp(value, 0, collectionInst.spriteDefinitions.Length - 1);
			if (value == _spriteId) return;
			bool sameShape = _spriteId >= 0 && _spriteId < collectionInst.spriteDefinitions.Length
				&& GetCurrentVertexCount() == collectionInst.spriteDefinitions[value].positions.Length;
			_spriteId = value;
			if (sameShape) UpdateVertices(); else UpdateGeometry();
			UpdateMaterial();
			CreateCollider();
		}
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) {
		if (collection != newCollection) {
			Collection = newCollection;
			_spriteId = -1;
		}
		spriteId = newSpriteId;
	}

	void InitInstance() {
		if (collectionInst == null && collection != null) collectionInst = collection.inst;
	}

	protected void Awake() {
		if (collection != null) collectionInst = collection.inst;
	}

	public abstract void Build();
	protected abstract void UpdateMaterial();
	protected abstract void UpdateColors();
	protected abstract void UpdateVertices();
	protected abstract void UpdateGeometry();
	protected abstract int GetCurrentVertexCount();

	public virtual void ForceBuild() {
		collectionInst = collection.inst;
		if (_spriteId < 0 || _spriteId >= collectionInst.spriteDefinitions.Length) _spriteId = 0;
		Build();
	}

	protected void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents) {
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
		for (int i = 0; i < sprite.positions.Length; i++) {
			Vector3 p = sprite.positions[i];
			positions[i] = new Vector3(p.x * _scale.x, p.y * _scale.y, p.z * _scale.z);
		}
		for (int i = 0; i < normals.Length; i++) normals[i] = sprite.normals[i];
		for (int i = 0; i < tangents.Length; i++) tangents[i] = sprite.tangents[i];
	}

	protected void SetColors(Color32[] dest) {
		Color c = _color;
		if (collectionInst != null && collectionInst.premultipliedAlpha) { c.r *= c.a; c.g *= c.a; c.b *= c.a; }
		Color32 c32 = c;
		for (int i = 0; i < dest.Length; i++) dest[i] = c32;
	}

	public Bounds GetBounds() {
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[_spriteId];
		Vector3 c = sprite.boundsData[0], s = sprite.boundsData[1];
		return new Bounds(new Vector3(c.x * _scale.x, c.y * _scale.y, c.z * _scale.z),
			new Vector3(s.x * Mathf.Abs(_scale.x), s.y * Mathf.Abs(_scale.y), s.z * Mathf.Abs(_scale.z)));
	}

	// A Box definition gets a BoxCollider fitted to its collider box; a Mesh definition a MeshCollider on meshColliderMesh.
	protected void CreateCollider() {
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[_spriteId];
		if (sprite.colliderType == tk2dSpriteDefinition.ColliderType.Box) {
			if (boxCollider == null) boxCollider = GetComponent<BoxCollider>();
			if (boxCollider == null) boxCollider = gameObject.AddComponent<BoxCollider>();
			Vector3 c = sprite.colliderVertices[0], e = sprite.colliderVertices[1];
			boxCollider.center = new Vector3(c.x * _scale.x, c.y * _scale.y, c.z * _scale.z);
			boxCollider.size = new Vector3(2f * e.x * Mathf.Abs(_scale.x), 2f * e.y * Mathf.Abs(_scale.y), 2f * e.z * Mathf.Abs(_scale.z));
		}
		else if (sprite.colliderType == tk2dSpriteDefinition.ColliderType.Mesh) {
			if (meshColliderMesh == null) meshColliderMesh = new Mesh();
			Vector3[] verts = new Vector3[sprite.colliderVertices.Length];
			for (int i = 0; i < verts.Length; i++) {
				Vector3 v = sprite.colliderVertices[i];
				verts[i] = new Vector3(v.x * _scale.x, v.y * _scale.y, v.z * _scale.z);
			}
			meshColliderMesh.Clear();
			meshColliderMesh.vertices = verts;
			meshColliderMesh.triangles = sprite.colliderIndicesFwd;
			if (meshCollider == null) meshCollider = GetComponent<MeshCollider>();
			if (meshCollider == null) meshCollider = gameObject.AddComponent<MeshCollider>();
			meshCollider.sharedMesh = meshColliderMesh;
		}
	}

	public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) where T : tk2dBaseSprite {
		T sprite = go.AddComponent<T>();
		sprite._spriteId = -1;
		sprite.SetSprite(spriteCollection, spriteId);
		sprite.Build();
		return sprite;
	}

	public static T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) where T : tk2dBaseSprite {
		int id = spriteCollection.GetSpriteIdByName(spriteName, -1);
		if (id == -1) {
			Debug.LogError("Unable to find sprite named " + spriteName + " in sprite collection " + spriteCollection.spriteCollectionName);
			return null;
		}
		return AddComponent<T>(go, spriteCollection, id);
	}

	public static GameObject CreateFromTexture<T>(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) where T : tk2dBaseSprite {
		tk2dSpriteCollectionData data = tk2dSpriteCollectionData.CreateFromTexture(texture, size,
			new string[] { "Unnamed" }, new Rect[] { region }, new Vector2[] { anchor });
		GameObject go = new GameObject();
		AddComponent<T>(go, data, 0);
		return go;
	}
}
