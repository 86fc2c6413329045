using UnityEngine;

namespace MeshGeneration
{
	public sealed partial class MeshBuilder
	{	// MeshBuilder
		
		/// <summary>
		/// Sets the mesh's tangents from its triangles, uvs and normals: each triangle's uv
		/// directions are summed per vertex, then made perpendicular to the vertex normal.
		/// </summary>
		private static void SolveTangents(Mesh m)
		{	// <--
			Vector3[] mVerts = m.vertices;
			Vector2[] mUvs = m.uv;
			Vector3[] mNormals = m.normals;
			int[] mTris = m.triangles;
			
			Vector3[] sDirs = new Vector3[mVerts.Length];
			Vector3[] tDirs = new Vector3[mVerts.Length];
			
			for (int i = 0; i < mTris.Length; i += 3)
			{
				int a = mTris[i], b = mTris[i + 1], c = mTris[i + 2];
				Vector3 e1 = mVerts[b] - mVerts[a];
				Vector3 e2 = mVerts[c] - mVerts[a];
				Vector2 s1 = mUvs[b] - mUvs[a];
				Vector2 s2 = mUvs[c] - mUvs[a];
				
				float d = s1.x * s2.y - s2.x * s1.y;
				float r = (d == 0.0f) ? 0.0f : 1.0f / d;
				Vector3 sDir = (e1 * s2.y - e2 * s1.y) * r;
				Vector3 tDir = (e2 * s1.x - e1 * s2.x) * r;
				
				sDirs[a] += sDir; sDirs[b] += sDir; sDirs[c] += sDir;
				tDirs[a] += tDir; tDirs[b] += tDir; tDirs[c] += tDir;
			}
			
			Vector4[] mTangs = new Vector4[mVerts.Length];
			for (int i = 0; i < mVerts.Length; i++)
			{
				Vector3 n = mNormals[i];
				Vector3 t = (sDirs[i] - n * Vector3.Dot(n, sDirs[i])).normalized;
				float w = (Vector3.Dot(Vector3.Cross(n, t), tDirs[i]) < 0.0f) ? -1.0f : 1.0f;
				mTangs[i] = new Vector4(t.x, t.y, t.z, w);
			}
			
			m.tangents = mTangs;
		}	// -->
	}
}
