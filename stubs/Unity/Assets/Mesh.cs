// Stand-in for the Unity engine: Mesh data, CombineInstance, MeshFilter, Renderer, MeshRenderer, Material, Shader
// (plain .NET replacement, members the project calls; there is no renderer, the data is kept and computed on).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0 }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector4[] tans = new Vector4[0];
        Vector2[] uv0 = new Vector2[0];
        Color[] cols = new Color[0];
        List<(int[] idx, MeshTopology topo)> subs = new List<(int[], MeshTopology)> { (new int[0], MeshTopology.Triangles) };
        public Mesh() { name = ""; }
        static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
        // Like Unity, the getters hand out copies of the data.
        public Vector3[] vertices { get => Copy(verts); set => verts = Copy(value); }
        public Vector3[] normals { get => Copy(norms); set => norms = Copy(value); }
        public Vector4[] tangents { get => Copy(tans); set => tans = Copy(value); }
        public Vector2[] uv { get => Copy(uv0); set => uv0 = Copy(value); }
        public int vertexCount => verts.Length;
        public Bounds bounds { get; set; }
        public int subMeshCount
        {
            get => subs.Count;
            set { while (subs.Count > value) subs.RemoveAt(subs.Count - 1); while (subs.Count < value) subs.Add((new int[0], MeshTopology.Triangles)); }
        }
        public int[] triangles
        {
            get => subs.Where(s => s.topo == MeshTopology.Triangles).SelectMany(s => s.idx).ToArray();
            set { subs = new List<(int[], MeshTopology)> { (Checked(value), MeshTopology.Triangles) }; RecalculateBounds(); }
        }
        int[] Checked(int[] idx)
        {
            idx = Copy(idx);
            foreach (int i in idx) if (i < 0 || i >= verts.Length) throw new ArgumentException($"Mesh.triangles: index {i} is out of bounds ({verts.Length} vertices)");
            return idx;
        }
        public int[] GetTriangles(int submesh) => subs[submesh].topo == MeshTopology.Triangles ? Copy(subs[submesh].idx) : new int[0];
        public void SetTriangles(int[] tris, int submesh) => SetIndices(tris, MeshTopology.Triangles, submesh);
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            if (submesh >= subs.Count) throw new ArgumentException("Mesh.SetIndices: submesh index out of range");
            subs[submesh] = (Checked(indices), topology); RecalculateBounds();
        }
        public void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = new Bounds(); return; }
            Vector3 mn = verts[0], mx = verts[0];
            foreach (var v in verts) { mn = Vector3.Min(mn, v); mx = Vector3.Max(mx, v); }
            var b = new Bounds(); b.SetMinMax(mn, mx); bounds = b;
        }
        // Area-weighted smooth normals from the triangles.
        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length]; int[] t = triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 f = Vector3.Cross(verts[t[i + 1]] - verts[t[i]], verts[t[i + 2]] - verts[t[i]]);
                n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }
        /// <summary>
        /// Optimize does nothing here. Unity's reorders the vertex and index data for rendering.
        /// </summary>
        public void Optimize() { }
        public void Clear() => Clear(true);
        /// <summary>
        /// keepVertexLayout is ignored in this stub, and every attribute and submesh is reset
        /// either way.
        /// </summary>
        public void Clear(bool keepVertexLayout)
        {
            verts = new Vector3[0]; norms = new Vector3[0]; tans = new Vector4[0]; uv0 = new Vector2[0]; cols = new Color[0];
            subs = new List<(int[], MeshTopology)> { (new int[0], MeshTopology.Triangles) }; bounds = new Bounds();
        }
        internal MeshFilter owner;   // the MeshFilter whose .mesh copy this is
        protected override Object InstantiateCopy() => Duplicate();
        internal Mesh Duplicate()
        {
            return new Mesh { verts = verts, norms = norms, tans = tans, uv0 = uv0, cols = cols, bounds = bounds,
                subs = new List<(int[], MeshTopology)>(subs), name = name + " Instance" };
        }
        public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true, true);
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var parts = combine.Where(c => c.mesh != null).ToArray();
            bool hasN = parts.Any(c => c.mesh.norms.Length > 0), hasT = parts.Any(c => c.mesh.tans.Length > 0), hasUV = parts.Any(c => c.mesh.uv0.Length > 0),
                hasC = parts.Any(c => c.mesh.cols.Length > 0);
            var v = new List<Vector3>(); var n = new List<Vector3>(); var t = new List<Vector4>(); var u = new List<Vector2>(); var col = new List<Color>();
            var newSubs = new List<(int[], MeshTopology)>(); var merged = new List<int>();
            foreach (var c in parts)
            {
                Mesh m = c.mesh; int b = v.Count, cnt = m.verts.Length; Matrix4x4 mat = useMatrices ? c.transform : Matrix4x4.identity, nm = mat.inverse.transpose;
                v.AddRange(m.verts.Select(p => mat.MultiplyPoint3x4(p)));
                if (hasN) n.AddRange(m.norms.Length == cnt ? m.norms.Select(x => nm.MultiplyVector(x).normalized) : new Vector3[cnt]);
                if (hasT) t.AddRange(m.tans.Length == cnt ? m.tans.Select(x => { Vector3 d = mat.MultiplyVector(x).normalized; return new Vector4(d.x, d.y, d.z, x.w); }) : new Vector4[cnt]);
                if (hasUV) u.AddRange(m.uv0.Length == cnt ? m.uv0 : new Vector2[cnt]);
                if (hasC) col.AddRange(m.cols.Length == cnt ? m.cols : Enumerable.Repeat(Color.white, cnt));
                var src = m.subs[Math.Min(Math.Max(c.subMeshIndex, 0), m.subs.Count - 1)];
                int[] idx = src.idx.Select(i => i + b).ToArray();
                if (mat.determinant < 0 && src.topo == MeshTopology.Triangles)   // a mirroring matrix flips the winding back
                    for (int i = 0; i + 2 < idx.Length; i += 3) (idx[i + 1], idx[i + 2]) = (idx[i + 2], idx[i + 1]);
                if (mergeSubMeshes) merged.AddRange(idx); else newSubs.Add((idx, src.topo));
            }
            verts = v.ToArray(); norms = n.ToArray(); tans = t.ToArray(); uv0 = u.ToArray(); cols = col.ToArray();
            subs = mergeSubMeshes || newSubs.Count == 0 ? new List<(int[], MeshTopology)> { (merged.ToArray(), MeshTopology.Triangles) } : newSubs;
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        // The first get copies a shared mesh so that changes stay on this object, like Unity; a mesh set here with no
        // owner yet becomes this filter's own.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null || sharedMesh.owner != this) sharedMesh = sharedMesh == null ? new Mesh() : sharedMesh.Duplicate();
                sharedMesh.owner = this;
                return sharedMesh;
            }
            set { sharedMesh = value; if (value != null && value.owner == null) value.owner = this; }
        }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        // Arrays are replaced, never changed in place, so copies of this component never share them.
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = value == null ? new Material[0] : (Material[])value.Clone(); }
        public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { var a = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; a[0] = value; mats = a; } }
        // The first get copies shared materials (named "... (Instance)") so that changes stay on this renderer, like Unity.
        public Material material { get => mats.Length == 0 ? null : Own(1)[0]; set => sharedMaterial = value; }
        public Material[] materials { get => Own(mats.Length); set => sharedMaterials = value; }
        Material[] Own(int n)
        {
            var m = (Material[])mats.Clone();
            for (int i = 0; i < n; i++) if (m[i] != null && m[i].owner != this) m[i] = new Material(m[i]) { name = m[i].name + " (Instance)", owner = this };
            return (Material[])(mats = m).Clone();
        }
        // World-space bounds of the mesh of this object's MeshFilter.
        public Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.sharedMesh;
                return mesh == null ? new Bounds(transform.position, Vector3.zero) : Collider.WorldBounds(mesh.bounds, transform.localToWorldMatrix);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        /// <summary>
        /// An unknown name creates and caches a new Shader, so this never gives null, unlike Unity,
        /// which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { lock (known) return known.TryGetValue(name, out var s) ? s : known[name] = new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        internal Renderer owner;   // the Renderer whose .material copy this is
        public Shader shader { get; set; }
        protected override Object InstantiateCopy() => new Material(this);
        public Material(Shader shader) { this.shader = shader; name = ""; props["_Color"] = Color.white; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
        // Old Unity form: the shader source text; the shader takes the quoted name after "Shader".
        public Material(string contents) : this(Shader.Find(contents.Split('"').Length > 1 ? contents.Split('"')[1] : contents)) { }
        T Get<T>(string n, T d) => props.TryGetValue(n, out var v) && v is T t ? t : d;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => Get(n, Color.black);
        /// <summary>
        /// Always returns true and activates nothing, since this stub has no renderer; Unity's
        /// activates the pass and can return false.
        /// </summary>
        public bool SetPass(int pass) => true;
    }

    public partial class GameObject
    {
        public Renderer renderer => GetComponent<Renderer>();
    }
}
