// Stand-in for the Unity engine: GameObject (hierarchy activation with Awake / OnEnable / OnDisable, components,
// find by name / path / tag, SendMessage family, cloning for Instantiate) (plain .NET replacement, members the project calls).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();
        bool self = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public bool activeSelf => self && !destroyed;
        public bool activeInHierarchy => self && !destroyed && (transform.parentRaw == null || transform.parentRaw.go.activeInHierarchy);
        /// <summary>Unity's old property: reads activeInHierarchy, writes like SetActive.</summary>
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            // A destroyed object silently ignores SetActive in this stub, whereas Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (self == value || destroyed) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) { if (was) Sleep(); else Awaken(); }
        }
        // Awake (first time) and OnEnable down the part of the tree that is now active.
        internal void Awaken()
        {
            foreach (var c in components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (c is MonoBehaviour m && !m.destroyed) m.Activate();
            }
            foreach (var t in transform.children.ToArray()) if (t.go.self && activeInHierarchy) t.go.Awaken();
        }
        // OnDisable (and coroutines stop) down the part of the tree that was active.
        internal void Sleep()
        {
            foreach (var c in components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) m.Deactivate();
            foreach (var t in transform.children.ToArray()) if (t.go.self) t.go.Sleep();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Sleep();
            DestroyTree();
            transform.parentRaw?.children.Remove(transform);
            transform.parentRaw = null;
        }
        void DestroyTree()
        {
            foreach (var t in transform.children.ToArray()) t.go.DestroyTree();
            foreach (var c in components.ToArray()) c.Kill();
            destroyed = true;
            all.Remove(this);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m) { MonoBehaviour.all.Add(m); if (activeInHierarchy) m.Activate(); }
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var t in transform.children.ToArray())
                foreach (var g in t.go.Tree(includeInactive)) yield return g;
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Message(new[] { this }, methodName, value, options);
        // Messages reach every MonoBehaviour (enabled or not) of active objects; an IEnumerator result runs as a coroutine.
        static void Message(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var g in targets)
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour m && !m.destroyed) received |= Magic.Send(m, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (!name.Contains('/')) return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            bool rootOnly = name.StartsWith("/");
            var parts = name.TrimStart('/').Split('/', 2);
            foreach (var g in all.ToArray())
            {
                if (g.name != parts[0] || !g.activeInHierarchy || rootOnly && g.transform.parentRaw != null) continue;
                var t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        /// <summary>
        /// This stub keeps no list of defined tags, so any tag string simply matches or gives null.
        /// Unity throws a UnityException for a tag that is not defined, both here and in the tag
        /// setter.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // Instantiate of a GameObject: copy the tree, remap internal references, then Awake / OnEnable if active.
        internal static GameObject CloneTree(GameObject src, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot, Dictionary<object, object> map)
        {
            var made = new List<Component>();
            var root = Copy(src, map, made);
            foreach (var c in made) RemapFields(c, map);
            root.name = src.name + "(Clone)";
            Transform t = root.transform, st = src.transform;
            if (parent != null) t.AttachRaw(parent);
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
            else if (parent == null || worldSpace) { t.position = st.position; t.rotation = st.rotation; }
            if (root.activeInHierarchy) root.Awaken();
            return root;
        }
        static GameObject Copy(GameObject s, Dictionary<object, object> map, List<Component> made)
        {
            var g = new GameObject(s.name) { self = s.self, tag = s.tag, layer = s.layer, hideFlags = s.hideFlags };
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.CopyLocal(s.transform);
            foreach (var c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = c.CloneFor(g);
                map[c] = n;
                made.Add(n);
                g.components.Add(n);
                if (n is MonoBehaviour m) MonoBehaviour.all.Add(m);
            }
            foreach (var ch in s.transform.children) Copy(ch.go, map, made).transform.AttachRaw(g.transform);
            return g;
        }
    }
}
