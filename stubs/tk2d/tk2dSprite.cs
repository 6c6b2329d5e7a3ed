// Stand-in for the 2D Toolkit plug-in: tk2dSprite, a sprite drawn as its definition's quad in a Mesh on the MeshFilter.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dSprite : tk2dBaseSprite {
	Mesh mesh;
	Vector3[] meshVertices;
	Vector3[] meshNormals;
	Vector4[] meshTangents;
	Color32[] meshColors;

	new void Awake() {
		base.Awake();
		mesh = new Mesh();
		mesh.hideFlags = HideFlags.DontSave;
		GetComponent<MeshFilter>().mesh = mesh;
		if (Collection) {
			if (_spriteId < 0 || _spriteId >= Collection.Count) _spriteId = 0;
			Build();
		}
	}

	protected void OnDestroy() {
		if (mesh) Destroy(mesh);
		if (meshColliderMesh) Destroy(meshColliderMesh);
	}

	public override void Build() {
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
		meshVertices = new Vector3[sprite.positions.Length];
		meshColors = new Color32[sprite.positions.Length];
		meshNormals = new Vector3[sprite.normals != null ? sprite.normals.Length : 0];
		meshTangents = new Vector4[sprite.tangents != null ? sprite.tangents.Length : 0];
		SetPositions(meshVertices, meshNormals, meshTangents);
		SetColors(meshColors);
		if (mesh == null) {
			mesh = new Mesh();
			mesh.hideFlags = HideFlags.DontSave;
			GetComponent<MeshFilter>().mesh = mesh;
		}
		mesh.Clear();
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.colors32 = meshColors;
		mesh.uv = sprite.uvs;
		mesh.triangles = sprite.indices;
		mesh.bounds = GetBounds();
		UpdateMaterial();
		CreateCollider();
	}

	protected override void UpdateGeometry() {
		Build();
	}

	protected override void UpdateColors() {
		if (mesh == null || meshColors == null || meshColors.Length == 0) return;
		SetColors(meshColors);
		mesh.colors32 = meshColors;
	}

	protected override void UpdateVertices() {
		if (meshVertices != null) Build();
	}

	protected override void UpdateMaterial() {
		if (collectionInst == null) return;
		Material m = collectionInst.spriteDefinitions[spriteId].materialInst;
		if (renderer.sharedMaterial != m) renderer.material = m;
	}

	protected override int GetCurrentVertexCount() {
		return meshVertices == null ? 0 : meshVertices.Length;
	}

	public override void ForceBuild() {
		base.ForceBuild();
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
