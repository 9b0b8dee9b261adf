using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class Potrace  {
	object x;
	object y;
	object w;
	object h;
	object size;
	object data;
	object arraybuffer;

	/// <summary>
	/// Stores both coordinates as given, with no conversion.
	/// </summary>
	public virtual void Point(object x, object y) {
		this.x = x;
		this.y = y;
	}

	// Plain tracer (members T3D and YZ call). It traces the dark pixels (false) of the padded
	// bitmap that T3D / YZ build; true pixels and the outside are background. Each outline is a
	// Vector2[] polygon of pixel corners in image coordinates (x right, y down, the one-pixel
	// padding removed): outer outlines run clockwise on screen, holes the other way.
	// turdsize drops outlines (and holes) of at most that many pixels; the other tuning values
	// are kept as set.
	public static int turdsize = 2;
	public static double opttolerance = 0.2;
	public static bool curveoptimizing = true;
	public static double alphamax = 1.0;

	/// <summary>Clears list and adds ONE List&lt;object&gt; holding every outline (each outer one followed by its holes).</summary>
	public static void potrace_trace(bool[,] bm, ArrayList list) {
		list.Clear();
		List<object> all = new List<object>();
		foreach (List<object> g in Trace(bm)) all.AddRange(g);
		list.Add(all);
	}

	/// <summary>Clears list and adds one List&lt;object&gt; per shape: its outer outline, then its holes.</summary>
	public static void potrace_trace2(bool[,] bm, ArrayList list) {
		list.Clear();
		foreach (List<object> g in Trace(bm)) list.Add(g);
	}

	/// <summary>An SVG document with one filled path per entry of list (either form above).</summary>
	public static string Export2SVG(ArrayList list, int w, int h) {
		StringBuilder sb = new StringBuilder();
		sb.Append("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"" + w + "\" height=\"" + h + "\" viewBox=\"0 0 " + w + " " + h + "\">\n");
		foreach (object g in list) {
			sb.Append("<path fill=\"black\" fill-rule=\"evenodd\" d=\"");
			foreach (object o in (IEnumerable)g) {
				Vector2[] pts = (Vector2[])o;
				for (int i = 0; i < pts.Length; i++)
					sb.Append(i == 0 ? "M" : "L").Append(pts[i].x.ToString("0.###", CultureInfo.InvariantCulture)).Append(' ')
					  .Append(pts[i].y.ToString("0.###", CultureInfo.InvariantCulture)).Append(' ');
				sb.Append("Z ");
			}
			sb.Append("\"/>\n");
		}
		return sb.Append("</svg>\n").ToString();
	}

	// Boundary edges between ink and background, with the ink on the right, linked into loops
	// (at a corner touched by two ink pixels diagonally the loop turns right: they stay apart).
	static List<List<object>> Trace(bool[,] bm) {
		int W = bm.GetLength(0), H = bm.GetLength(1), VW = W + 1;
		System.Func<int, int, bool> ink = (x, y) => x >= 0 && y >= 0 && x < W && y < H && !bm[x, y];
		byte[] outs = new byte[VW * (H + 1)];
		int[] DX = { 1, 0, -1, 0 }, DY = { 0, 1, 0, -1 };
		for (int y = 0; y < H; y++)
			for (int x = 0; x < W; x++) {
				if (!ink(x, y)) continue;
				if (!ink(x, y - 1)) outs[y * VW + x] |= 1;
				if (!ink(x + 1, y)) outs[y * VW + x + 1] |= 2;
				if (!ink(x, y + 1)) outs[(y + 1) * VW + x + 1] |= 4;
				if (!ink(x - 1, y)) outs[(y + 1) * VW + x] |= 8;
			}
		List<Vector2[]> outers = new List<Vector2[]>(), holes = new List<Vector2[]>();
		List<double> outerArea = new List<double>();
		for (int v = 0; v < outs.Length; v++)
			while (outs[v] != 0) {
				int sd = 0;
				while ((outs[v] >> sd & 1) == 0) sd++;
				outs[v] &= (byte)~(1 << sd);
				int cx = v % VW, cy = v / VW, d = sd;
				long area2 = 0;
				List<Vector2> pts = new List<Vector2>();
				pts.Add(new Vector2(cx, cy));
				while (true) {
					int nx = cx + DX[d], ny = cy + DY[d];
					area2 += (long)cx * ny - (long)nx * cy;
					cx = nx; cy = ny;
					int k = cy * VW + cx, avail = outs[k] | (k == v ? 1 << sd : 0), nd = -1;
					foreach (int t in new int[] { (d + 1) & 3, d, (d + 3) & 3 })
						if ((avail >> t & 1) != 0) { nd = t; break; }
					if (k == v && nd == sd) break;
					outs[k] &= (byte)~(1 << nd);
					if (nd != d) pts.Add(new Vector2(cx, cy));
					d = nd;
				}
				if (d == sd) pts.RemoveAt(0);
				if (System.Math.Abs(area2) / 2.0 <= turdsize) continue;
				if (area2 > 0) { outers.Add(pts.ToArray()); outerArea.Add(area2 / 2.0); } else holes.Add(pts.ToArray());
			}
		List<List<object>> groups = new List<List<object>>();
		foreach (Vector2[] o in outers) groups.Add(new List<object> { o });
		foreach (Vector2[] hole in holes) {
			// Centre of the ink pixel right of the hole's first edge; the smallest outline around it owns the hole.
			Vector2 u = (hole[1] - hole[0]).normalized;
			Vector2 c = hole[0] + new Vector2(0.5f * (u.x - u.y), 0.5f * (u.y + u.x));
			int best = -1;
			for (int i = 0; i < outers.Count; i++)
				if (Inside(outers[i], c) && (best < 0 || outerArea[i] < outerArea[best])) best = i;
			if (best >= 0) groups[best].Add(hole);
		}
		foreach (List<object> g in groups)
			for (int i = 0; i < g.Count; i++) {
				Vector2[] p = (Vector2[])g[i];
				for (int j = 0; j < p.Length; j++) p[j] = new Vector2(p[j].x - 1, p[j].y - 1);
			}
		return groups;
	}

	static bool Inside(Vector2[] poly, Vector2 p) {
		bool inside = false;
		for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
			if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
			    p.x < poly[j].x + (poly[i].x - poly[j].x) * (p.y - poly[j].y) / (poly[i].y - poly[j].y)) inside = !inside;
		return inside;
	}
}
