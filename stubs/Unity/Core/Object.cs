// Stand-in for the Unity engine: Object (names, ids, null-when-destroyed, Destroy, Instantiate, find), TextAsset,
// Resources and the core's small enums / attributes (plain .NET replacement, members the project calls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public partial class Object
    {
        static int lastId;
        int id = Interlocked.Increment(ref lastId);
        internal bool destroyed;
        string objName = "";
        static readonly List<Object> pendingDestroy = new();
        static readonly List<(Object obj, double due)> timedDestroy = new();

        public Object() { }
        public virtual string name { get => objName; set => objName = value; }
        public HideFlags hideFlags { get; set; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => id;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        // Destroy takes effect at the end of the frame (or after t simulated seconds), like Unity.
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0) timedDestroy.Add((obj, Time.now + t));
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }
        internal virtual void DestroyNow() => destroyed = true;
        internal static void ProcessDestroys()
        {
            for (int i = 0; i < timedDestroy.Count; i++)
                if (timedDestroy[i].due <= Time.now + 1e-6) { pendingDestroy.Add(timedDestroy[i].obj); timedDestroy.RemoveAt(i--); }
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) if (o) o.DestroyNow();
            }
        }
        internal static void ClearDestroys() { pendingDestroy.Clear(); timedDestroy.Clear(); }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, false, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject g) return GameObject.CloneTree(g, parent, worldSpace, pos, rot, map);
            if (original is Component c) { GameObject.CloneTree(c.gameObject, parent, worldSpace, pos, rot, map); return (Object)map[c]; }
            var copy = original.InstantiateCopy();
            copy.NewIdentity();
            copy.name = original.name + "(Clone)";
            return copy;
        }
        /// <summary>Copy made by Instantiate for a non-GameObject asset; an asset holding buffers overrides it to copy them.</summary>
        protected virtual Object InstantiateCopy() => (Object)MemberwiseClone();
        internal void NewIdentity() { id = Interlocked.Increment(ref lastId); destroyed = false; }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type) =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        // Scenes are never unloaded here, so every object already survives.
        public static void DontDestroyOnLoad(Object target) { }

        // Instantiate: references to objects inside the cloned hierarchy point at the clones; arrays, lists and
        // [Serializable] plain objects are copied (as Unity's serializer does); other references stay shared.
        internal static void RemapFields(object o, Dictionary<object, object> map, int depth = 0)
        {
            for (var t = o.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType) continue;
                    var v = f.GetValue(o);
                    var n = Remap(v, map, depth);
                    if (!ReferenceEquals(v, n)) f.SetValue(o, n);
                }
        }
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object Remap(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: case string: return v;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(x => x.Target is Object ot && map.TryGetValue(ot, out var nt)
                        ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
                case Array a when a.Rank == 1 && depth < 8:
                    var r = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < r.Length; i++) r.SetValue(Remap(r.GetValue(i), map, depth + 1), i);
                    return r;
            }
            var t = v.GetType();
            if (depth >= 8 || t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(Remap(x, map, depth + 1));
                return l;
            }
            bool system = t.Namespace != null && (t.Namespace.StartsWith("System") || t.Namespace.StartsWith("Microsoft"));
            if (system || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            var c = memberwiseClone.Invoke(v, null);
            RemapFields(c, map, depth + 1);
            return c;
        }
    }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }

    public partial class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) : this(text, Encoding.UTF8.GetBytes(text)) { }
        public TextAsset(string text, byte[] bytes) { this.text = text; this.bytes = bytes; }
        public string text { get; }
        public byte[] bytes { get; }
        public override string ToString() => text;
    }

    /// <summary>Assets under the folder <see cref="root"/>: images become Texture2D, text files TextAsset.</summary>
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new();
        static readonly string[] textExts = { ".txt", ".csv", ".json", ".bytes", ".xml", ".html", ".htm", ".yaml" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            var dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
                lock (loaded)
                {
                    if (!loaded.TryGetValue(file, out var o) || !o) loaded[file] = o = LoadFile(file);
                    if (o != null && type.IsInstanceOfType(o)) return o;
                }
            }
            return null;
        }
        static Object LoadFile(string file)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            var bytes = File.ReadAllBytes(file);
            Object o;
            // Only .png, .jpg and .jpeg images and the text extensions listed load in this stub;
            // any other file gives null. Unity's Resources.Load also returns other asset types,
            // such as prefabs and audio.
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") { var t = new Texture2D(2, 2); t.LoadImage(bytes); o = t; }
            else if (textExts.Contains(ext)) o = new TextAsset(Encoding.UTF8.GetString(bytes), bytes);
            else return null;
            o.name = Path.GetFileNameWithoutExtension(file);
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    [Flags]
    public enum HideFlags { HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    /// <summary>
    /// Unity also defines World as 0, which this stub leaves out; Transform treats every value
    /// other than Self as world space.
    /// </summary>
    public enum Space { Self = 1 }
}
