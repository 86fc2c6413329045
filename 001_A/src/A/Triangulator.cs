/*
 * Ear-clipping triangulation of a simple 2D polygon. Triangulate orders vertex indices by the sign
 * of the signed area, then tests consecutive triples with Snip. Each convex ear that contains no
 * other vertex is recorded and its middle vertex removed, until only two vertices remain. The
 * result is a flat list of input indices, three per triangle.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A {

	public sealed class Triangulator {
		List<Vector2> m_points = new List<Vector2>();
		
		public Triangulator (Vector2[] pts) {
			m_points = new List<Vector2>(pts);
		}
		public Triangulator (List<Vector2> pts) {
			// This keeps a reference to the caller's list, so later changes to that list affect
			// triangulation.
			m_points = pts;
		}
				
		public int[] Triangulate () {
			List<int> arrayList = new List<int>();
			
			int n = m_points.Count;
			// Fewer than three points give an empty array.
			if (n < 3) {
				return arrayList.ToArray();
			}

			
			
			int[] v = IntArray.Create(n);
			
			// Positive area means counter-clockwise order; otherwise the indices are reversed, so
			// ears are always tested counter-clockwise.
			if (CalculateArea() > 0) {
				for (int i = 0; i < n; i++) {
					v[i] = i;
				}
			}
			else {
				for (int i = 0; i < n; i++) {
					v[i] = (n - 1) - i;
				}
			}

			int nv = n;
			// count stops endless looping: if 2*nv triples are tried without finding an ear, for
			// example on a self-intersecting polygon, the triangles found so far are returned.
			int count = 2 * nv;

			int tCount = 0;
			for (int v2 = nv - 1; nv > 2; ) {
				if ((count--) <= 0) {
					return arrayList.ToArray();
				}
				
				// u, v2 and w are three consecutive positions in the remaining ring, wrapping to
				// 0; with nv 5 and v2 4, they become 4, 0 and 1.
				int u = v2;
				if (nv <= u) {
					u = 0;
				}
				
				v2 = u + 1;
				if (nv <= v2) {
					v2 = 0;
				}
				
				int w = v2 + 1;
				if (nv <= w) {
					w = 0;
				}

				if (Snip(u, v2, w, nv, v)) {
					int a = v[u];
					int b = v[v2];
					int c = v[w];

					arrayList.Add(a);
					arrayList.Add(b);
					arrayList.Add(c);
										
					tCount++;
					// Removing the ear's middle vertex shifts every later entry down one place.
					int s = v2;
					for (int t = v2 + 1; t < nv; t++, s++) {
						v[s] = v[t];
					}
					nv--;
					count = 2 * nv;
				}
			}

			// Reversing the whole list flips each triangle's winding, so the output triangles run
			// clockwise.
			arrayList.Reverse();
			return arrayList.ToArray();
		}
		
		float CalculateArea () {
			int n = m_points.Count;
			float A = 0.0f;
			for (int p = n - 1, q = 0; q < n; p = q++) {
				Vector2 pval = m_points[p];
				Vector2 qval = m_points[q];
				A += pval.x * qval.y - qval.x * pval.y;
			}
			return A * 0.5f;
		}
		
		bool Snip (int u, int v, int w, int n, int[] V) {
			int p;
			Vector2 A = m_points[V[u]];
			Vector2 B = m_points[V[v]];
			Vector2 C = m_points[V[w]];
			// The triple is rejected when the cross product of AB and AC is not positive, meaning
			// a reflex or collinear corner.
			if (float.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x)))) {
				return false;
			}
			
			for (p = 0; p < n; p++) {
				if ((p == u) || (p == v) || (p == w)) {
					continue;
				}
				Vector2 P = m_points[V[p]];
				if (InsideTriangle(A, B, C, P)) {
					return false;
				}
			}
			return true;
		}
		
		bool InsideTriangle (Vector2 A, Vector2 B, Vector2 C, Vector2 P) {
			float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
			float aoBCp, aBoCp, aBCop;
			
			ax = C.x - B.x; ay = C.y - B.y;
			bx = A.x - C.x; by = A.y - C.y;
			cx = B.x - A.x; cy = B.y - A.y;
			apx = P.x - A.x; apy = P.y - A.y;
			bpx = P.x - B.x; bpy = P.y - B.y;
			cpx = P.x - C.x; cpy = P.y - C.y;

			aoBCp = ax * bpy - ay * bpx;
			aBoCp = cx * apy - cy * apx;
			aBCop = bx * cpy - by * cpx;
			
			// A point lying on an edge counts as inside, so it also blocks the ear.
			return (aoBCp >= 0) && (aBoCp >= 0) && (aBCop >= 0);
		}
	}

}
