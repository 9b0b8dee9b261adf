// Stand-in for the 3D-text plug-in (Text3D / Outline / TTFTextOutline): plain .NET replacement of
// the members T3D, AdjustPattern and CreateText call. It builds an outline from traced polygons or from a
// font's glyphs, simplifies it, triangulates it (ear clipping, holes bridged in) and extrudes it into a closed mesh.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Closed polygons in the XY plane (y up): outer ones counter-clockwise, holes clockwise.</summary>
public class TTFTextOutline {
	internal List<Vector3[]> paths = new List<Vector3[]>();

	/// <summary>One flag per point (all paths in turn): false for a point within minDistance of the
	/// last kept one or where the outline turns by less than minAngle degrees.</summary>
	public bool[] SimplifyMask(float minDistance, float minAngle) {
		List<bool> mask = new List<bool>();
		foreach (Vector3[] p in paths) {
			int n = p.Length, kept = 0;
			bool[] m = new bool[n];
			Vector3 last = p[n - 1];
			for (int i = 0; i < n; i++) {
				Vector3 a = p[i] - last, b = p[(i + 1) % n] - p[i];
				float la = a.magnitude, lb = b.magnitude;
				float cos = la > 0 && lb > 0 ? (a.x * b.x + a.y * b.y + a.z * b.z) / (la * lb) : 1f;
				m[i] = la > minDistance && System.Math.Acos(System.Math.Clamp(cos, -1f, 1f)) * 180 / System.Math.PI >= minAngle;
				if (m[i]) { last = p[i]; kept++; }
			}
			if (kept < 3) for (int i = 0; i < n; i++) m[i] = true;
			mask.AddRange(m);
		}
		return mask.ToArray();
	}

	/// <summary>A copy with only the points whose mask flag is set (paths left with under 3 points go).</summary>
	public TTFTextOutline ApplyMask(bool[] mask) {
		TTFTextOutline r = new TTFTextOutline();
		int k = 0;
		foreach (Vector3[] p in paths) {
			List<Vector3> q = new List<Vector3>();
			foreach (Vector3 v in p) if (mask == null || k >= mask.Length || mask[k++]) q.Add(v);
			if (q.Count >= 3) r.paths.Add(q.ToArray());
		}
		return r;
	}

	/// <summary>Not in the plug-in: the outline of the text set in a font file (TrueType / OpenType bytes, read by the
	/// served SixLabors.Fonts) at size units per em, centred on the origin, y up. Glyph curves are flattened to
	/// polygons; outer/hole direction is set from how deep each contour is nested within its glyph. With whole set
	/// it gives null when the font has no glyph for a character of the text (white space aside).</summary>
	public static TTFTextOutline FromFont(byte[] fontData, string text, float size, bool whole) {
		SixLabors.Fonts.Font font = new SixLabors.Fonts.FontCollection().Add(new System.IO.MemoryStream(fontData)).CreateFont(size);
		if (whole)
			foreach (System.Text.Rune c in text.EnumerateRunes())
				if (!System.Text.Rune.IsWhiteSpace(c) && !(font.TryGetGlyphs(new SixLabors.Fonts.Unicode.CodePoint(c.Value), out IReadOnlyList<SixLabors.Fonts.Glyph> gs) && gs.Count > 0 && gs[0].GlyphMetrics.GlyphId != 0)) return null;
		GlyphPolygons g = new GlyphPolygons();
		SixLabors.Fonts.TextRenderer.RenderTextTo(g, text, new SixLabors.Fonts.TextOptions(font));
		float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
		foreach (Vector2[] p in g.polys) foreach (Vector2 v in p) { x0 = System.Math.Min(x0, v.x); y0 = System.Math.Min(y0, v.y); x1 = System.Math.Max(x1, v.x); y1 = System.Math.Max(y1, v.y); }
		TTFTextOutline r = new TTFTextOutline();
		foreach (Vector2[] p in g.polys) {
			Vector3[] p3 = new Vector3[p.Length];
			for (int i = 0; i < p.Length; i++) p3[i] = new Vector3(p[i].x - (x0 + x1) / 2, p[i].y - (y0 + y1) / 2, 0);
			r.paths.Add(p3);
		}
		return r;
	}

	// Collects each glyph's figures as polygons (y flipped to point up) and orients them when the glyph ends.
	class GlyphPolygons : SixLabors.Fonts.IGlyphRenderer {
		internal List<Vector2[]> polys = new List<Vector2[]>();
		List<Vector2[]> glyph = new List<Vector2[]>();
		List<Vector2> fig = new List<Vector2>();
		Vector2 last;
		void Add(System.Numerics.Vector2 p) { last = new Vector2(p.X, -p.Y); if (fig.Count == 0 || fig[fig.Count - 1] != last) fig.Add(last); }
		void Curve(int n, System.Func<float, System.Numerics.Vector2> at) { for (int i = 1; i <= n; i++) Add(at(i / (float)n)); }
		public void BeginFigure() { EndFigure(); }
		public void MoveTo(System.Numerics.Vector2 p) { EndFigure(); Add(p); }
		public void LineTo(System.Numerics.Vector2 p) { Add(p); }
		public void QuadraticBezierTo(System.Numerics.Vector2 c, System.Numerics.Vector2 e) {
			System.Numerics.Vector2 s = new System.Numerics.Vector2(last.x, -last.y);
			Curve(8, t => (1 - t) * (1 - t) * s + 2 * t * (1 - t) * c + t * t * e);
		}
		public void CubicBezierTo(System.Numerics.Vector2 c1, System.Numerics.Vector2 c2, System.Numerics.Vector2 e) {
			System.Numerics.Vector2 s = new System.Numerics.Vector2(last.x, -last.y);
			Curve(10, t => (1 - t) * (1 - t) * (1 - t) * s + 3 * t * (1 - t) * (1 - t) * c1 + 3 * t * t * (1 - t) * c2 + t * t * t * e);
		}
		public void EndFigure() {
			while (fig.Count > 1 && fig[0] == fig[fig.Count - 1]) fig.RemoveAt(fig.Count - 1);
			if (fig.Count >= 3) glyph.Add(fig.ToArray());
			fig.Clear();
		}
		public bool BeginGlyph(in SixLabors.Fonts.FontRectangle bounds, in SixLabors.Fonts.GlyphRendererParameters parameters) { return true; }
		public void EndGlyph() {
			EndFigure();
			foreach (Vector2[] p in glyph) {
				Vector2 probe = (p[0] + p[1]) * 0.5f;
				int depth = 0;
				foreach (Vector2[] o in glyph) if (o != p && Text3D.Inside(o, probe)) depth++;
				if ((Text3D.Area(p) > 0) != (depth % 2 == 0)) System.Array.Reverse(p);
				polys.Add(p);
			}
			glyph.Clear();
		}
		public void BeginText(in SixLabors.Fonts.FontRectangle bounds) { }
		public void EndText() { }
		public SixLabors.Fonts.TextDecorations EnabledDecorations() { return SixLabors.Fonts.TextDecorations.None; }
		public void SetDecoration(SixLabors.Fonts.TextDecorations d, System.Numerics.Vector2 start, System.Numerics.Vector2 end, float thickness) { }
	}
}

public static class Outline {
	/// <summary>Outline of traced polygons (Vector2[] items, image coordinates with y down, as Potrace
	/// gives them): scaled so the larger side is size units, centred on the origin, y up, coordinates
	/// rounded to the given decimals; outer/hole direction set from how deep each polygon is nested.</summary>
	public static TTFTextOutline GetGlyphOutline(List<object> curves, float size, int decimals) {
		List<Vector2[]> polys = new List<Vector2[]>();
		float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
		foreach (object c in curves)
			if (c is IEnumerable<Vector2> e) {
				Vector2[] p = new List<Vector2>(e).ToArray();
				polys.Add(p);
				foreach (Vector2 v in p) { x0 = System.Math.Min(x0, v.x); y0 = System.Math.Min(y0, v.y); x1 = System.Math.Max(x1, v.x); y1 = System.Math.Max(y1, v.y); }
			}
		TTFTextOutline r = new TTFTextOutline();
		float span = System.Math.Max(x1 - x0, y1 - y0), s = span > 0 ? size / span : 1f;
		List<Vector2[]> flat = new List<Vector2[]>();
		foreach (Vector2[] p in polys) {
			List<Vector2> q = new List<Vector2>();
			foreach (Vector2 v in p) {
				Vector2 w = new Vector2((float)System.Math.Round((v.x - (x0 + x1) / 2) * s, decimals), (float)System.Math.Round(-(v.y - (y0 + y1) / 2) * s, decimals));
				if (q.Count == 0 || q[q.Count - 1] != w) q.Add(w);
			}
			while (q.Count > 1 && q[0] == q[q.Count - 1]) q.RemoveAt(q.Count - 1);
			if (q.Count >= 3) flat.Add(q.ToArray());
		}
		foreach (Vector2[] p in flat) {
			Vector2 probe = (p[0] + p[1]) * 0.5f;
			int depth = 0;
			foreach (Vector2[] o in flat) if (o != p && Text3D.Inside(o, probe)) depth++;
			if ((Text3D.Area(p) > 0) != (depth % 2 == 0)) System.Array.Reverse(p);
			Vector3[] p3 = new Vector3[p.Length];
			for (int i = 0; i < p.Length; i++) p3[i] = new Vector3(p[i].x, p[i].y, 0);
			r.paths.Add(p3);
		}
		return r;
	}
}

public static class Text3D {
	/// <summary>Fills mesh (a new one if null) with the outline's faces, facing +z; returns it.</summary>
	public static Mesh P2TTriangulate2(TTFTextOutline outline, Mesh mesh) {
		if (mesh == null) mesh = new Mesh();
		List<Vector3> v = new List<Vector3>();
		List<int> tris = new List<int>();
		List<List<int>> outers = new List<List<int>>(), holes = new List<List<int>>();
		foreach (Vector3[] p in outline.paths) {
			List<int> ring = new List<int>();
			for (int i = 0; i < p.Length; i++) ring.Add(v.Count + i);
			v.AddRange(p);
			(Area(Flat(p)) > 0 ? outers : holes).Add(ring);
		}
		List<List<int>>[] own = new List<List<int>>[outers.Count];
		for (int i = 0; i < outers.Count; i++) own[i] = new List<List<int>>();
		foreach (List<int> h in holes) {
			int best = -1;
			for (int i = 0; i < outers.Count; i++)
				if (Inside(Pts(outers[i], v), Flat(v[h[0]])) && (best < 0 || Area(Pts(outers[i], v)) < Area(Pts(outers[best], v)))) best = i;
			if (best >= 0) own[best].Add(h);
		}
		for (int i = 0; i < outers.Count; i++) EarClip(Bridge(outers[i], own[i], v), v, tris);
		mesh.Clear();
		mesh.vertices = v.ToArray();
		mesh.triangles = tris.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		return mesh;
	}

	/// <summary>Turns every triangle of the mesh round (it then faces the other way).</summary>
	public static void ReverseTriangles(Mesh mesh) {
		for (int s = 0; s < mesh.subMeshCount; s++) {
			int[] t = mesh.GetTriangles(s);
			for (int i = 0; i + 2 < t.Length; i += 3) { int a = t[i + 1]; t[i + 1] = t[i + 2]; t[i + 2] = a; }
			mesh.SetTriangles(t, s);
		}
		mesh.RecalculateNormals();
	}

	/// <summary>The front (z = 0) and back (z = depth) outlines of an extrusion.</summary>
	public static TTFTextOutline[] MakeSimpleOutlines(TTFTextOutline outline, float depth) {
		TTFTextOutline front = new TTFTextOutline(), back = new TTFTextOutline();
		foreach (Vector3[] p in outline.paths) {
			Vector3[] f = new Vector3[p.Length], b = new Vector3[p.Length];
			for (int i = 0; i < p.Length; i++) { f[i] = new Vector3(p[i].x, p[i].y, 0); b[i] = new Vector3(p[i].x, p[i].y, depth); }
			front.paths.Add(f);
			back.paths.Add(b);
		}
		return new TTFTextOutline[] { front, back };
	}

	/// <summary>Fills mesh (in place; a new one if null) with three submeshes: front faces, back
	/// faces and the side walls joining outlines[0] and outlines[1] (both masked).</summary>
	public static void ExtrudeOutlines(ref Mesh mesh, Mesh front, Mesh back, TTFTextOutline[] outlines, bool[] mask) {
		if (mesh == null) mesh = new Mesh();
		List<Vector3> v = new List<Vector3>(front.vertices);
		int[] tf = front.triangles, tb = (int[])back.triangles.Clone();
		for (int i = 0; i < tb.Length; i++) tb[i] += v.Count;
		v.AddRange(back.vertices);
		List<int> walls = new List<int>();
		TTFTextOutline a = outlines[0].ApplyMask(mask), b = outlines[1].ApplyMask(mask);
		for (int k = 0; k < a.paths.Count && k < b.paths.Count; k++) {
			Vector3[] pa = a.paths[k], pb = b.paths[k];
			for (int i = 0; i < pa.Length; i++) {
				int j = (i + 1) % pa.Length, s = v.Count;
				v.Add(pa[i]); v.Add(pa[j]); v.Add(pb[j]); v.Add(pb[i]);
				walls.AddRange(new int[] { s, s + 1, s + 3, s + 1, s + 2, s + 3 });
			}
		}
		mesh.Clear();
		mesh.vertices = v.ToArray();
		mesh.subMeshCount = 3;
		mesh.SetTriangles(tf, 0);
		mesh.SetTriangles(tb, 1);
		mesh.SetTriangles(walls.ToArray(), 2);
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}

	/// <summary>Joins all submeshes into one.</summary>
	public static void MergeSubmeshes(Mesh mesh) {
		List<int> all = new List<int>();
		for (int s = 0; s < mesh.subMeshCount; s++) all.AddRange(mesh.GetTriangles(s));
		mesh.subMeshCount = 1;
		mesh.triangles = all.ToArray();
		mesh.RecalculateNormals();
	}

	internal static Vector2 Flat(Vector3 p) { return new Vector2(p.x, p.y); }
	static Vector2[] Flat(Vector3[] p) { Vector2[] r = new Vector2[p.Length]; for (int i = 0; i < p.Length; i++) r[i] = Flat(p[i]); return r; }
	static Vector2[] Pts(List<int> ring, List<Vector3> v) { Vector2[] r = new Vector2[ring.Count]; for (int i = 0; i < r.Length; i++) r[i] = Flat(v[ring[i]]); return r; }
	static float Cross(Vector2 a, Vector2 b, Vector2 c) { return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x); }

	internal static float Area(Vector2[] p) {
		float s = 0;
		for (int i = 0, j = p.Length - 1; i < p.Length; j = i++) s += p[j].x * p[i].y - p[i].x * p[j].y;
		return s / 2;
	}

	internal static bool Inside(Vector2[] poly, Vector2 p) {
		bool inside = false;
		for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
			    p.x < poly[j].x + (poly[i].x - poly[j].x) * (p.y - poly[j].y) / (poly[i].y - poly[j].y)) inside = !inside;
		return inside;
	}

	static bool Crosses(Vector2 a, Vector2 b, Vector2 c, Vector2 d) {
		if (a == c || a == d || b == c || b == d) return false;
		return Cross(a, b, c) * Cross(a, b, d) < 0 && Cross(c, d, a) * Cross(c, d, b) < 0;
	}

	// Joins each hole into the outer ring by a cut from its rightmost point to a visible ring point.
	static List<int> Bridge(List<int> outer, List<List<int>> holes, List<Vector3> v) {
		List<int> ring = new List<int>(outer);
		holes.Sort((h1, h2) => MaxX(h2, v).CompareTo(MaxX(h1, v)));
		for (int n = 0; n < holes.Count; n++) {
			List<int> h = holes[n];
			int m = 0;
			for (int i = 1; i < h.Count; i++) if (v[h[i]].x > v[h[m]].x) m = i;
			Vector2 M = Flat(v[h[m]]);
			List<int> cand = new List<int>();
			for (int i = 0; i < ring.Count; i++) cand.Add(i);
			cand.Sort((i, j) => ((Flat(v[ring[i]]) - M).sqrMagnitude + (v[ring[i]].x < M.x ? 1e9f : 0)).CompareTo((Flat(v[ring[j]]) - M).sqrMagnitude + (v[ring[j]].x < M.x ? 1e9f : 0)));
			foreach (int c in cand) {
				Vector2 P = Flat(v[ring[c]]);
				bool ok = true;
				for (int i = 0; ok && i < ring.Count; i++) ok = !Crosses(M, P, Flat(v[ring[i]]), Flat(v[ring[(i + 1) % ring.Count]]));
				for (int k = n; ok && k < holes.Count; k++)
					for (int i = 0; ok && i < holes[k].Count; i++) ok = !Crosses(M, P, Flat(v[holes[k][i]]), Flat(v[holes[k][(i + 1) % holes[k].Count]]));
				if (!ok) continue;
				List<int> ins = new List<int>();
				for (int i = 0; i <= h.Count; i++) ins.Add(h[(m + i) % h.Count]);
				ins.Add(ring[c]);
				ring.InsertRange(c + 1, ins);
				break;
			}
		}
		return ring;
	}

	static float MaxX(List<int> h, List<Vector3> v) { float x = float.MinValue; foreach (int i in h) x = System.Math.Max(x, v[i].x); return x; }

	// Ear clipping of a counter-clockwise ring; when no clean ear is left it takes flat, then any corners.
	static void EarClip(List<int> ring, List<Vector3> v, List<int> tris) {
		int n = ring.Count;
		if (n < 3) return;
		int[] prev = new int[n], next = new int[n];
		for (int i = 0; i < n; i++) { prev[i] = (i + n - 1) % n; next[i] = (i + 1) % n; }
		int cur = 0, left = n, stall = 0, mode = 0;
		while (left > 3) {
			int a = prev[cur], c = next[cur];
			Vector2 A = Flat(v[ring[a]]), B = Flat(v[ring[cur]]), C = Flat(v[ring[c]]);
			float turn = Cross(A, B, C);
			bool ear = mode == 2 || (mode == 1 ? turn >= 0 : turn > 0);
			for (int p = next[c]; ear && mode < 2 && p != a; p = next[p]) {
				Vector2 P = Flat(v[ring[p]]);
				if (P != A && P != B && P != C && Cross(A, B, P) >= 0 && Cross(B, C, P) >= 0 && Cross(C, A, P) >= 0) ear = false;
			}
			if (ear) {
				tris.Add(ring[a]); tris.Add(ring[cur]); tris.Add(ring[c]);
				next[a] = c; prev[c] = a; left--; cur = c; stall = 0; mode = 0;
			} else { cur = c; if (++stall > left) { mode++; stall = 0; } }
		}
		tris.Add(ring[prev[cur]]); tris.Add(ring[cur]); tris.Add(ring[next[cur]]);
	}
}
