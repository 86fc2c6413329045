/*
 * Owns the procedurally filled mesh for one light or absorber. OnEnable finds or adds the filter
 * and renderer, creates the mesh and, for absorbers, a polygon collider. Each Update method
 * rebuilds one per-vertex array sized by verts.Count and uploads it to the mesh. LateUpdate
 * recreates the mesh if it has been destroyed.
 */
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(MeshRenderer),typeof(MeshFilter))]
public class LightMesh : MonoBehaviour {
	
	[HideInInspector]
	public MeshRenderer _renderer;
	
	[HideInInspector]
	public MeshFilter _filter;
	
	[HideInInspector]
	public Mesh _mesh;
	
	public Material _material;
	
	[HideInInspector]
	public Color _colour;
	
	[HideInInspector]
	public float _lightRadius;
	
	[HideInInspector]	
	public List<int> tris = new List<int>();

	[HideInInspector]	
	public List<Vector3> verts = new List<Vector3>();
	
	[HideInInspector]	
	public List<Vector3> normals = new List<Vector3>();
	
	public Vector2 _uvTiling = new Vector2(1.0f,1.0f);
	public Vector2 _uvOffset = new Vector2(0.0f,0.0f);
	
	[HideInInspector]
	public List<Vector2> uvs = new List<Vector2>();

	[HideInInspector]
	public List<Color32> colors = new List<Color32>();
	
	[HideInInspector]
	public List<Vector2> circleRef = new List<Vector2>();
	
	public enum Type {
		Light,
		Absorber,
	}
	public Type type = Type.Light;
	
	[HideInInspector]
	public List<Vector2> verts2D;
	
	[HideInInspector]
	public PolygonCollider2D _collider;
	
	[HideInInspector]
	public Collider2D parentCollider;
	
	void OnEnable () {
		_filter = gameObject.GetComponent<MeshFilter>();
		if (_filter == null) {
			_filter = gameObject.AddComponent<MeshFilter>();
		}
		
		_renderer = gameObject.GetComponent<MeshRenderer>();
		
		if (_renderer == null) {
			_renderer = gameObject.AddComponent<MeshRenderer>();
		}
		_renderer.sharedMaterial = _material;
		
		// The mesh is created only when none exists, so enabling the object again keeps the
		// current mesh.
		if (_mesh == null) {
			BuildMesh();
		}
		
		if (type == Type.Absorber) {
			_collider = gameObject.GetComponent<PolygonCollider2D>();
			if (_collider == null) {
				_collider = gameObject.AddComponent<PolygonCollider2D>();
			}
			
			// verts2D and _collider are assigned only on this path, so UpdateColliders can run
			// only on an enabled absorber.
			verts2D = new List<Vector2>();
		}
				
	}

	void OnDestroy () {
		// In play mode Destroy is deferred. In the editor the mesh is destroyed at once and every
		// reference is cleared.
		if (Application.isPlaying) {
			Destroy(_mesh);
			Destroy(_renderer);
			Destroy(_filter);
		}
		else {
			DestroyImmediate(_mesh);
			_mesh = null;
			_renderer = null;
			_filter = null;
		}
	}
	
	void BuildMesh () {
		_mesh = new Mesh();
		_mesh.name = "LightMesh_"+gameObject.GetInstanceID();
		// HideAndDontSave keeps the generated mesh out of the hierarchy and out of saved scenes,
		// which is why OnDestroy frees it by hand.
		_mesh.hideFlags = HideFlags.HideAndDontSave;
		
		// Outside play mode the mesh goes to sharedMesh; in play mode it is assigned through the
		// mesh property.
		if (!Application.isPlaying) {
			_filter.sharedMesh = _mesh;
		}
		else {
			_filter.mesh = _mesh;
		}
	}
	
	void GetColourFromType (GameLight.LightColour type) {
		int t = (int)type;
		// Values with bit 32 set are moved down by 24 before indexing colourLookup; for example,
		// 40 becomes 16.
		if ((t & (int)GameLight.LightColour.Ghost) == (int)GameLight.LightColour.Ghost) {
			t = t - 24;
		}
		
		if (t == (int)GameLight.LightColour.Absorber) {
			t = 16;
		}
		_colour = GameParameters.instance.colourLookup[t];
	}
	
	public void UpdateColors(GameLight.LightColour type) {
		// Every Update method returns early when there is no mesh, and each one sizes its array by
		// verts.Count, so verts must be filled first.
		if (_mesh == null) {return;}
		
		GetColourFromType(type);
		
		colors.Clear();
		
		for (int i = 0;i<verts.Count;i++) {
			colors.Add(_colour);
		}
		
		_mesh.colors32 = colors.ToArray();
	}
	
	public void UpdateUVs() {
		if (_mesh == null) {return;}
		
		uvs.Clear();
		
		for (int i = 0;i<verts.Count;i++) {
			uvs.Add(new Vector2(verts[i].x * _uvTiling.x + _uvOffset.x, verts[i].y * _uvTiling.y + _uvOffset.y));
		}
		
		_mesh.uv = uvs.ToArray();
	}
	
	public void UpdateNormals() {
		if (_mesh == null) {return;}
		
		normals.Clear();
		
		for (int i = 0;i<verts.Count;i++) {
			// All normals point along -Z.
			normals.Add(-Vector3.forward);
		}
		_mesh.normals = normals.ToArray();
	}
	
	public void UpdateColliders () {
		verts2D.Clear();
		for (int i = 0;i<verts.Count;i++) {
			// Z is dropped, and the collider outline follows the stored vertex order rather than
			// the triangles.
			Vector2 v = new Vector2(verts[i].x,verts[i].y);
			verts2D.Add(v);
		}
		_collider.points = verts2D.ToArray();
	}
	
	void Update () {
	}
	
	void LateUpdate() {
		if (_renderer) {
			CheckDestroyed();
		}
	}
	
	/// <summary>
	/// The replacement mesh stays empty until the Update methods run again.
	/// </summary>
	void CheckDestroyed() {
		if (_mesh == null) {
			BuildMesh();
		}
	}
}
