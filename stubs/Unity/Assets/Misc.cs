// Stand-in for the Unity engine: Font, AssetBundle, AndroidJavaClass / AndroidJavaObject (plain .NET
// replacement, members the project calls). A bundle holds the bytes it was made from; Android calls do nothing.
using System;
using System.IO;

namespace UnityEngine
{
    public class Font : Object
    {
        public Font() { name = ""; }
        public Font(string name) { this.name = name; }
        /// <summary>Not in Unity: the TrueType / OpenType file this font was made from (null for a named font).</summary>
        public byte[] fontData { get; set; }
    }

    // Made from downloaded bytes: its main asset is a Font when the bytes are a font file, else a TextAsset.
    public class AssetBundle : Object
    {
        readonly byte[] data; Object main; bool loaded, unloaded;
        internal AssetBundle(byte[] data) { this.data = data; name = ""; }
        public Object mainAsset
        {
            get
            {
                if (unloaded) return null;
                if (!loaded) { loaded = true; main = AsFont(data) ?? (Object)new TextAsset(System.Text.Encoding.UTF8.GetString(data)); }
                return main;
            }
        }
        static Font AsFont(byte[] b)
        {
            try { var fam = new SixLabors.Fonts.FontCollection().Add(new MemoryStream(b)); return new Font(fam.Name) { fontData = b }; }
            catch (Exception) { return null; }
        }
        // Unload(true) also destroys what was loaded from the bundle; Unload(false) keeps it alive.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && main != null) Destroy(main);
            unloaded = true;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) => Default<T>();
        // Java objects come back as stand-ins that do nothing (so calls on them do not fail); other values as default.
        static T Default<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object")
            : typeof(T) == typeof(AndroidJavaClass) ? (T)(object)new AndroidJavaClass("java.lang.Object") : default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
