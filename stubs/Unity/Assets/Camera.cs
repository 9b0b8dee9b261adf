// Stand-in for the Unity engine: Camera (real projection maths from its transform; no renderer, Render is
// plain), GL and GUI (plain, nothing is drawn) (plain .NET replacement, members the project calls).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// When no enabled camera is tagged MainCamera, main below falls back to the first enabled
        /// camera; Unity's Camera.main gives null in that case.
        /// </summary>
        static List<Camera> Live() => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main { get { var l = Live(); return l.Find(c => c.gameObject.tag == "MainCamera") ?? (l.Count > 0 ? l[0] : null); } }

        float? fixedAspect;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect
        {
            get
            {
                float W = targetTexture != null ? targetTexture.width : Screen.width, H = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * W, rect.y * H, rect.width * W, rect.height * H);
            }
            set { float W = targetTexture != null ? targetTexture.width : Screen.width, H = targetTexture != null ? targetTexture.height : Screen.height; rect = new Rect(value.x / W, value.y / H, value.width / W, value.height / H); }
        }
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect { get => fixedAspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => fixedAspect = value; }
        /// <summary>
        /// Nothing is rendered here and targetTexture is left as it was; in Unity, Render draws the
        /// camera's view into its target at once.
        /// </summary>
        public void Render() { }

        // Camera space here has +z forward (Unity's view direction); x right, y up.
        float HalfH(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position); float hh = HalfH(l.z);
            return hh == 0 ? new Vector3(0.5f, 0.5f, l.z) : new Vector3(0.5f + l.x / (hh * aspect) * 0.5f, 0.5f + l.y / hh * 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hh = HalfH(v.z);
            return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * hh * aspect, (v.y * 2f - 1f) * hh, v.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.rotation * Vector3.forward : o - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }

    public static class GL
    {
        public const int LINES = 1;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        /// <summary>
        /// Always false here, so no button ever reports a click; in Unity, GUI.Button returns true
        /// on the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) => false;
    }
}
