using System.Collections.Generic;
using UnityEngine;

namespace syvelin.Unity
{
	public static class MeshFactory
	{
		#region Bar graph
		//! Bars side by side from (0,0) to (width,-height), barSpace apart; 4 vertices per bar:
		//! top-left, top-right, bottom-left, bottom-right.
		public static Mesh CreateBarGraph(float width, float height, int barsCount, float barSpace, Mesh mesh)
		{
			int					n = barsCount * 4;
			Vector3[]			v = new Vector3[n];
			Vector2[]			u = new Vector2[n];
			Color[]				c = new Color[n];
			int[]				t = new int[barsCount * 6];
			float				space = width / barsCount + barSpace / barsCount;
			for(int j = 0; j < barsCount; j++)
			{
				int				i = j * 4;
				float			x0 = space * j;
				float			x1 = x0 + space - barSpace;
				v[i + 0]		= new Vector3(x0, 0);
				v[i + 1]		= new Vector3(x1, 0);
				v[i + 2]		= new Vector3(x0, -height);
				v[i + 3]		= new Vector3(x1, -height);
				u[i + 0]		= new Vector2(x0 / width, 0);
				u[i + 1]		= new Vector2(x1 / width, 0);
				u[i + 2]		= new Vector2(x0 / width, -1);
				u[i + 3]		= new Vector2(x1 / width, -1);
				c[i + 0] = c[i + 1] = c[i + 2] = c[i + 3] = Color.white;
				quad(t, j * 6, i, i + 1, i + 2, i + 3);
			}
			return fill(mesh, v, u, c, t);
		}
		#endregion

		#region Border
		//! A frame along the edge of the rectangle (0,0)-(width,-height): inside it when isInner, else outside.
		//! Corners whose bit is set in cornersMask (1 top-left, 2 top-right, 4 bottom-left, 8 bottom-right)
		//! are rounded with cornerRadius in cornerResolution steps. fade != 0 makes the far edge transparent.
		//! Vertices go in pairs (outer, inner) clockwise from the top-left corner.
		public static Mesh CreateBorder(float width, float height, float thickness, bool isInner, float cornerRadius, int cornerResolution, int cornersMask, int fade, Mesh mesh)
		{
			int[]				bits = { 1, 2, 8, 4 };
			Vector2[]			corners = { new Vector2(0, 0), new Vector2(width, 0), new Vector2(width, -height), new Vector2(0, -height) };
			Vector2[]			diagonals = { new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1), new Vector2(-1, -1) };
			List<Vector2>		points = new List<Vector2>();
			List<Vector2>		normals = new List<Vector2>();
			for(int k = 0; k < 4; k++)
			{
				if((cornersMask & bits[k]) == 0 || cornerRadius <= 0 || cornerResolution <= 0)
				{
					points.Add(corners[k]);
					normals.Add(diagonals[k]);
					continue;
				}
				Vector2			center = corners[k] - diagonals[k] * cornerRadius;
				for(int s = 0; s <= cornerResolution; s++)
				{
					float		a = Mathf.PI * (1f - 0.5f * k - 0.5f * s / cornerResolution);
					Vector2		d = new Vector2(Mathf.Cos(a), Mathf.Sin(a));
					points.Add(center + d * cornerRadius);
					normals.Add(d);
				}
			}

			int					n = points.Count;
			Vector3[]			v = new Vector3[n * 2];
			Vector2[]			u = new Vector2[n * 2];
			Color[]				c = new Color[n * 2];
			int[]				t = new int[n * 6];
			float				outer = isInner ? 0 : thickness;
			float				inner = isInner ? thickness : 0;
			Color				far = fade != 0 ? new Color(1, 1, 1, 0) : Color.white;
			for(int i = 0; i < n; i++)
			{
				v[i * 2]		= points[i] + normals[i] * outer;
				v[i * 2 + 1]	= points[i] - normals[i] * inner;
				u[i * 2]		= new Vector2(v[i * 2].x / width, v[i * 2].y / height);
				u[i * 2 + 1]	= new Vector2(v[i * 2 + 1].x / width, v[i * 2 + 1].y / height);
				c[i * 2]		= isInner ? Color.white : far;
				c[i * 2 + 1]	= isInner ? far : Color.white;
				int				m = (i + 1) % n;
				quad(t, i * 6, i * 2, m * 2, i * 2 + 1, m * 2 + 1);
			}
			return fill(mesh, v, u, c, t);
		}
		#endregion

		#region Private
		//! Two clockwise triangles of the quad a-b (top), c-d (bottom).
		private static void quad(int[] t, int at, int a, int b, int c, int d)
		{
			t[at + 0] = a; t[at + 1] = b; t[at + 2] = c;
			t[at + 3] = c; t[at + 4] = b; t[at + 5] = d;
		}
		private static Mesh fill(Mesh mesh, Vector3[] v, Vector2[] u, Color[] c, int[] t)
		{
			if(mesh == null)
			{
				mesh			= new Mesh();
			}
			mesh.Clear();
			mesh.vertices		= v;
			mesh.uv				= u;
			mesh.colors			= c;
			mesh.triangles		= t;
			return mesh;
		}
		#endregion
	}
}
