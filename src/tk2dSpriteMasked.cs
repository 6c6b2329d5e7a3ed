/*
 * A tk2d sprite that owns its mesh and also fills uv2 with detailTexture coordinates taken from
 * vertex positions and the parent's rotation. Build and UpdateGeometryImpl size the arrays from
 * the current sprite definition, have the base class fill them and load them into the mesh.
 * UpdateVerticesImpl and UpdateColorsImpl refresh only part of the mesh, and LateUpdate recomputes
 * uv2 every frame.
 */
using System;

#region unity scripts

using UnityEngine;

#endregion

/// Sprite object, used for simple sprites

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
[ExecuteInEditMode]
[AddComponentMenu("SYVEVO/Sprite/tk2dSpriteMasked")]

public class tk2dSpriteMasked : tk2dBaseSprite {
	
	public Texture2D detailTexture;
	

	Mesh mesh;
	Vector3[] meshVertices;
	Vector3[] meshNormals;
	Vector4[] meshTangents;
	Color32[] meshColors;


	void Awake() {
		base.Awake();
		// Create mesh, independently to everything else
		mesh = new Mesh();
		// DontSave keeps this runtime mesh out of saved scenes and stops it being unloaded
		// automatically, which is why OnDestroy destroys it explicitly.
		mesh.hideFlags = HideFlags.DontSave;
		GetComponent<MeshFilter>().mesh = mesh;
		
		// An out-of-range sprite id is reset to 0 before building, so id 7 in a five-sprite
		// collection becomes 0.
		if (Collection) {
			// force build here, to make sure mesh & collider are built
			if (_spriteId < 0 || _spriteId >= Collection.Count)
				_spriteId = 0;
	
			Build();
		}
	}

	/// <summary>
	/// Releases the render mesh and the collider mesh held by the base sprite.
	/// </summary>
	protected void OnDestroy() {
		if (mesh) {
			Destroy(mesh);
		}
		if (meshColliderMesh) {
			Destroy(meshColliderMesh);
		}
	}



	/// Build and attach the sprite mesh
	public override void Build() {
		// Vertex and colour arrays match the sprite's positions; normals and tangents stay empty
		// when the sprite has none.
		var sprite = collectionInst.spriteDefinitions[spriteId];
		
		meshVertices = new Vector3[sprite.positions.Length];
		meshColors = new Color32[sprite.positions.Length];
		meshNormals = new Vector3[0];
		meshTangents = new Vector4[0];
		
		if (sprite.normals != null && sprite.normals.Length > 0)
			meshNormals = new Vector3[sprite.normals.Length];
		if (sprite.tangents != null && sprite.tangents.Length > 0)
			meshTangents = new Vector4[sprite.tangents.Length];

		SetPositions(meshVertices, meshNormals, meshTangents);
				
		SetColors(meshColors);
		
		// Guard against mesh being destroyed
		if (mesh == null) {
			mesh = new Mesh();
			mesh.hideFlags = HideFlags.DontSave;
			GetComponent<MeshFilter>().mesh = mesh;
		}
		
		// Clear drops the old triangles first, so loading vertices of a different count can't
		// leave indices pointing past the end.
		mesh.Clear();
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.colors32 = meshColors;
		mesh.uv = sprite.uvs;
		// uv2 is computed from the freshly positioned vertices and needs meshVertices to hold at
		// least sprite.uvs.Length entries.
		mesh.uv2 = UpdateUV2(meshVertices, sprite.uvs.Length);
		mesh.triangles = sprite.indices;
		
		// only set these when they match - they MUST be set in the inspector for the rest of the system to work properly
		UpdateMaterial();
		
		CreateCollider();
	}
	
	public void LateUpdate(){
		//done in LateUpdate so the mask follows sibling objects moved during Update.
		if (mesh != null){
			// Reads the mesh's current vertices each frame, so uv2 picks up parent rotations made
			// since the last rebuild.
			mesh.uv2 = UpdateUV2(mesh.vertices, mesh.vertices.Length);
		}
	}
	
	private Vector2[] UpdateUV2(Vector3[] meshVertices, int vertCount){
		// The mask scale is a hundredth of the texture size in pixels: a 200x100 texture gives
		// scaleX 2 and scaleY 1, and offsets of 1 and 0.5.
		Vector3 scalePercent = new Vector3(detailTexture.width,detailTexture.height, 0);
		scalePercent *= .01f;		
		float scaleX = scalePercent.x;
		float scaleY = scalePercent.y;
		Vector2[] uv2 = new Vector2[vertCount];		

		float offsetX = scaleX/2.0f;    
		float offsetY = scaleY/2.0f;
		// Requires a parent transform; its world rotation turns the scaled coordinates before the
		// half-size offset is added.
		Matrix4x4 matrix = Matrix4x4.TRS(new Vector3(offsetX,offsetY,0), this.gameObject.transform.parent.rotation, Vector3.one);  
		
		for (int i = 0; (i < uv2.Length); i++) {	    
			Vector3 meshVert = meshVertices[i];
			// Continuing the example with no parent rotation, vertex (2, 1) becomes (1, 1) and
			// then uv2 (2, 1.5); z is dropped when the result is stored.
			uv2[i] = matrix.MultiplyPoint3x4(new Vector2(meshVert.x/scaleX,meshVert.y/scaleY));
		}
		return uv2; 
	}


	
	// Create a new tk2dSprite object	
	public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId) {
		return tk2dBaseSprite.AddComponent<tk2dSprite>(go, spriteCollection, spriteId);
	}

	// Create a new tk2dSprite object	
	public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) {
		return tk2dBaseSprite.AddComponent<tk2dSprite>(go, spriteCollection, spriteName);
	}	
	
	public static GameObject CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor) { 
        return tk2dBaseSprite.CreateFromTexture<tk2dSprite>(texture, size, region, anchor);
    }
	
	protected override void UpdateGeometry() {
		UpdateGeometryImpl();
	}

	protected override void UpdateColors() {
		UpdateColorsImpl();
	}

	protected override void UpdateVertices() {
		UpdateVerticesImpl();
	}
	
	// Actual implementation
	protected void UpdateColorsImpl() {
		SetColors(meshColors);
		mesh.colors32 = meshColors;
	}
	
	// Actual implementation
	protected void UpdateVerticesImpl() {
		var sprite = collectionInst.spriteDefinitions[spriteId];
		
		// Only normals and tangents are resized here; vertices keep their length, so a change in
		// vertex count needs UpdateGeometryImpl instead.
		if ((sprite.normals != null ? sprite.normals.Length : 0) != meshNormals.Length) {
			meshNormals = (sprite.normals != null && sprite.normals.Length > 0) ? new Vector3[sprite.normals.Length] : new Vector3[0];
		}
		if ((sprite.tangents != null ? sprite.tangents.Length : 0) != meshTangents.Length) {
			meshTangents = (sprite.tangents != null && sprite.tangents.Length > 0) ? new Vector4[sprite.tangents.Length] : new Vector4[0];
		}
		
		SetPositions(meshVertices, meshNormals, meshTangents);
		
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.uv = sprite.uvs;
		mesh.uv2 = UpdateUV2(meshVertices, sprite.uvs.Length);
		
		mesh.bounds = GetBounds();
	}

	// Actual implementation
	protected void UpdateGeometryImpl() {
		if (mesh == null) {
			// Create mesh, independently to everything else
			Build();
		}
		var sprite = collectionInst.spriteDefinitions[spriteId];
		
		// Arrays are reallocated only when the vertex count changes, for example when switching
		// from a 4-vertex to an 8-vertex sprite.
		if (meshVertices == null || meshVertices.Length != sprite.positions.Length) {
			meshVertices = new Vector3[sprite.positions.Length];
			meshNormals = (sprite.normals != null && sprite.normals.Length > 0) ? new Vector3[sprite.normals.Length] : new Vector3[0];
			meshTangents = (sprite.tangents != null && sprite.tangents.Length > 0) ? new Vector4[sprite.tangents.Length] : new Vector4[0];
			meshColors = new Color32[sprite.positions.Length];
		}

		SetPositions(meshVertices, meshNormals, meshTangents);
		SetColors(meshColors);
		
		mesh.Clear();
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.colors32 = meshColors;	
		mesh.uv = sprite.uvs;
		mesh.uv2 = UpdateUV2(meshVertices, sprite.uvs.Length);
			
		mesh.bounds = GetBounds();
		
		// Triangles are set after the vertices so their indices are checked against the new vertex
		// count.
		mesh.triangles = sprite.indices;		
	}
	
	protected override void UpdateMaterial() {
		// Compares against sharedMaterial so the material is reassigned only when it differs from
		// the sprite definition's material.
		if (renderer.sharedMaterial != collectionInst.spriteDefinitions[spriteId].materialInst)
			renderer.material = collectionInst.spriteDefinitions[spriteId].materialInst;
	}
	
	protected override int GetCurrentVertexCount() {
		// meshVertices is null until the first Build, so asking for the count builds the mesh
		// first.
		if (meshVertices == null) 		// Missing mesh, so build it
			Build();
		
		return meshVertices.Length;
	}
	
	public override void ForceBuild() {
		base. ForceBuild();
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
