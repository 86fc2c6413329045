/*
 * Gathers vertex positions, UVs, colors and triangle indices in parallel lists and writes them
 * into a Unity Mesh. Callers add vertices through the AddVertex overloads, which return each new
 * vertex's index, and then join those indices with AddTri or AddQuad. Extrude,
 * RemoveVertsWithNormalsAngledAway and GetFillTris work on the gathered data, and ToMesh copies it
 * into a mesh. The second UV list stays null until an overload taking a second UV creates it. Each
 * attribute list is grown alongside the vertex list so that indices line up, and Clear resets the
 * builder for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace MeshGeneration
{
	/// <summary>
	/// Builds meshes. It requires the user to manually set
	/// each vertex and triangle value.
	/// </summary>
	public sealed partial class MeshBuilder
	{	// MeshBuilder
		
		/// <summary>
		/// Stamped onto each vertex as it is added, so changing it affects only later vertices;
		/// Clear sets it back to white.
		/// </summary>
		public Color		color			= Color.white;
		
		private List<Vector3>	verts;
		private List<int>		tris;
		
		private List<Vector2>	uvs;
		/// <summary>
		/// Null until UseUV2 runs, so a mesh gets a second UV channel only if some vertex supplied
		/// one.
		/// </summary>
		private List<Vector2>	uv2s;
		private List<Color>		colors;
		
		private List<Vector4>	tangs;
		
		/// <summary>
		/// AddVertex grows this list only when it already has entries; if it is left empty, ToMesh
		/// has Unity compute normals instead.
		/// </summary>
		private List<Vector3>	normals;
		
		//--------------------------------
		public MeshBuilder()
		{	// <-- constructor
			verts	= new List<Vector3>();
			uvs		= new List<Vector2>();
			tris	= new List<int>();
			colors	= new List<Color>();
			tangs	= new List<Vector4>();
			normals = new List<Vector3>();
		}	// -->
		
		//--------------------------------
		public int VertCount
		{
			get { return verts.Count; }
		}
		
		//--------------------------------
		public void Clear()
		{	// <--
			verts.Clear();
			tris.Clear();
			uvs.Clear();
			colors.Clear();
			tangs.Clear();
			normals.Clear();
			
			// In the editor the second UV list is dropped entirely, so the next build starts
			// without it; elsewhere the list is kept and emptied.
			if (Application.isEditor)
				uv2s = null;
			else if (uv2s != null)
				uv2s.Clear();
			
			color = Color.white;
		}	// -->
		
		//--------------------------------
		public void ToMesh(ref Mesh m, bool useTangs)
		{	// <--
			//Snap each vert to a rounded value
			for (int i = 0; i < verts.Count; i++)
			{
				// Rounds each coordinate to three decimals, e.g. 1.23456 becomes 1.235; this
				// rewrites the builder's own vertex list, not just the mesh copy.
				verts[i] = new Vector3((float)Math.Round(verts[i].x, 3), (float)Math.Round(verts[i].y, 3), (float)Math.Round(verts[i].z, 3));
			}
			
			// Clearing first and assigning vertices before triangles keeps Unity from rejecting
			// indices that point past the old vertex count.
			m.Clear();
			
			m.vertices	= verts.ToArray();
			m.uv		= uvs.ToArray();
			m.triangles	= tris.ToArray();
			
			m.colors = colors.ToArray();
			
			m.normals = normals.ToArray();
			
			m.tangents = tangs.ToArray();
			
			if (uv2s != null)
				m.uv1 = uv2s.ToArray();
			
			if (normals.Count == 0)
			{
				// Normals are derived from the triangles only when none were supplied.
				m.RecalculateNormals();
			}
			
			if (useTangs && tangs.Count == 0)
			{
				SolveTangents(m);
			}
			else
			{
				m.tangents = new Vector4[0];
			}
			
			m.RecalculateBounds();
		}	// -->
		
		/// <summary>
		/// Extrudes the current shape along z, adding a back face and side walls.
		/// </summary>
		public void Extrude(float extrude, bool closedPath)
		{	// <--
			//The number of verts in the front face
			int numPerimVerts = verts.Count;
			int numTris	= tris.Count;
			
			//Duplicate the uvs, colors, normals and tangents for the back face
			uvs.AddRange(uvs.ToArray());
			if (uv2s != null)
				uv2s.AddRange(uv2s.ToArray());
			colors.AddRange(colors.ToArray());
			normals.AddRange(normals.ToArray());
			tangs.AddRange(tangs.ToArray());
			
			// For example, a 4-vertex shape extruded by 2 ends up with front vertices 0-3 at z-1
			// and back vertices 4-7 at z+1.
			Vector3 offset = new Vector3(0.0f, 0.0f, extrude);
			
			//Center the front and back faces around the origin
			for ( int i = 0; i < numPerimVerts; i++ )
			{
				verts[i] -= offset / 2.0f;
			}
			
			//Add the back face verts
			for ( int i = 0; i < numPerimVerts; i++ )
			{
				verts.Add(verts[i] + offset);
			}
			
			//Add the back face tris, with reversed winding
			for ( int j = 0; j < numTris; j += 3 )
			{
				// Reversing each triangle's index order flips its winding, so the back face points
				// the opposite way from the front.
				tris.Add(tris[j + 2] + numPerimVerts);
				tris.Add(tris[j + 1] + numPerimVerts);
				tris.Add(tris[j] + numPerimVerts);
			}
			
			//Connect the front and back faces along the perimeter
			for ( int k = (numPerimVerts - 1), j = 0; j < k; j++ )
			{
				// Open and closed paths emit each side quad in opposite vertex order, so the walls
				// face opposite ways between the two modes.
				if (!closedPath)
					AddQuad(j+1, j+1+numPerimVerts, j+numPerimVerts, j);
				else
					AddQuad(j, j+numPerimVerts, j+numPerimVerts+1, j+1);
			}
			
			//Connect the last vert with the first one
			if (!closedPath)
				AddQuad(0, numPerimVerts, numPerimVerts-1+numPerimVerts, numPerimVerts-1);
			else
				AddQuad(numPerimVerts-1, numPerimVerts-1+numPerimVerts, numPerimVerts, 0);
		}	// -->
		
		/// <summary>
		/// Removes whole triangles, not vertices, whose face normal lies within the given angle of
		/// direction; the vertex list is left untouched.
		/// </summary>
		public void RemoveVertsWithNormalsAngledAway(Vector3 direction, float degreesFromDirection)
		{	// <--
			for (int i = 0; i < tris.Count;)
			{
				Vector3 normal = Vector3.Cross(verts[tris[i+1]] - verts[tris[i+0]], verts[tris[i+2]] - verts[tris[i+0]]);
				normal.Normalize();
				
				if (Vector3.Angle(normal, direction) < degreesFromDirection)
				{
					tris.RemoveRange(i, 3);
					// Stepping back before the +3 keeps i on the same slot, which now holds the
					// triangle that followed the removed one.
					i-= 3;
				}
				
				i+=3;
			}
		}		// -->
		
		/// <summary>
		/// trisToRemove counts indices, not triangles: with 9 indices and 3 skipped, the result
		/// holds the last 6. A value above the index count gives a negative array size and throws.
		/// </summary>
		public int[] GetFillTris(int trisToRemove = 0)
		{	// <--
			//Copy the triangle indices, skipping the first trisToRemove
			
			int[] ret = new int[tris.Count - trisToRemove];
			int index = 0;
			
			for (int i = trisToRemove; i < tris.Count; i++)
			{
				ret[index] = tris[i];
				index++;
			}
			
			return ret;
		}	// -->
		
		//--------------------------------
		public int AddVertex(float x, float y, float z)
		{	// <--
			// Every overload appends to each active attribute list so they stay aligned with
			// verts; the returned index is what AddTri and AddQuad expect.
			verts.Add(new Vector3(x, y, z));
			uvs.Add(new Vector2(0, 0));
			colors.Add(color);
			
			// The Vector3 converts to a Vector2, so the stored default second UV is (0, 0).
			if (uv2s != null)
				uv2s.Add(new Vector3(0, 0, -1));
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		public int AddVertex(float x, float y, float z, float u, float v)
		{	// <--
			verts.Add(new Vector3(x, y, z));
			uvs.Add(new Vector2(u, v));
			colors.Add(color);
			
			if (uv2s != null)
				uv2s.Add(new Vector3(0, 0, -1));
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		public int AddVertex(float x, float y, float z, float u, float v, float u2, float v2)
		{	// <--
			// Creating the list here back-fills entries for earlier vertices, so the new second UV
			// lands at the same index as its vertex.
			if (uv2s == null)
				UseUV2();
			
			verts.Add(new Vector3(x, y, z));
			uvs.Add(new Vector2(u, v));
			uv2s.Add(new Vector2(u2, v2));
			colors.Add(color);
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		public int AddVertex(Vector3 pos)
		{	// <--
			verts.Add(pos);
			uvs.Add(new Vector2(0, 0));
			colors.Add(color);
			
			if (uv2s != null)
				uv2s.Add(new Vector3(0, 0, -1));
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		public int AddVertex(Vector3 pos, Vector2 uv)
		{	// <--
			verts.Add(pos);
			uvs.Add(uv);
			colors.Add(color);
			
			if (uv2s != null)
				uv2s.Add(new Vector3(0, 0, -1));
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		public int AddVertex(Vector3 pos, Vector2 uv, Vector2 uv2)
		{	// <--
			if (uv2s == null)
				UseUV2();
			
			verts.Add(pos);
			uvs.Add(uv);
			colors.Add(color);
			uv2s.Add(uv2);
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		public int AddVertex(Vector2 pos, float z, Vector2 uv)
		{	// <--
			verts.Add(new Vector3(pos.x, pos.y, z));
			uvs.Add(uv);
			colors.Add(color);
			
			if (uv2s != null)
				uv2s.Add(new Vector3(0, 0, -1));
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		public int AddVertex(Vector2 pos, float z, Vector2 uv, Vector2 uv2)
		{	// <--
			if (uv2s == null)
				UseUV2();
			
			verts.Add(new Vector3(pos.x, pos.y, z));
			uvs.Add(uv);
			colors.Add(color);
			uv2s.Add(uv2);
			
			if (normals.Count != 0)
				normals.Add(new Vector3(0, 0, 1));
			
			if (tangs.Count != 0)
				tangs.Add(new Vector4(1, 0, 0, 1)); // Pointing +X direction
			
			return verts.Count-1;
		}	// -->
		
		//--------------------------------
		public void AddTri(int a, int b, int c)
		{	// <--
			// Indices are stored exactly as given, so winding is left to the caller.
			tris.Add(a);
			tris.Add(b);
			tris.Add(c);
		}	// -->
		
		public void AddQuad(int a, int b, int c, int d)
		{	// <--
			// Splits a, b, c, d into triangles (c, b, a) and (d, c, a), which share the a-c
			// diagonal and wind opposite to the listed order.
			tris.Add(c);
			tris.Add(b);
			tris.Add(a);
			
			tris.Add(d);
			tris.Add(c);
			tris.Add(a);
		}	// -->
		
		//--------------------------------
		private void UseUV2()
		{	// <--
			if (uv2s == null)
				uv2s = new List<Vector2>();
			
			// Each existing vertex gets a (0, 0) entry; every caller checks for null first, so the
			// list starts empty here.
			for (int i = 0; i < verts.Count; i++)
			{
				uv2s.Add(new Vector3(0, 0));
			}
		}	// -->
	}	// MeshBuilder
}
