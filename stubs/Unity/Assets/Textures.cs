// Stand-in for the Unity engine: Texture, Texture2D (RGBA pixels kept in memory; PNG/JPG through StbImageSharp
// and StbImageWriteSharp), RenderTexture and WebCamTexture (plain .NET replacement, members the project calls).
using System;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, RGB565 = 7 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        protected int w, h;
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
        public TextureWrapMode wrapMode { get; set; }
    }

    // Pixels are stored bottom-up like Unity: row 0 is the bottom row of the image.
    public class Texture2D : Texture
    {
        Color32[] px;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipmap argument is ignored: this stub keeps a single level of pixels and no mip
        /// chain, whereas Unity builds mip levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        { w = Math.Max(width, 0); h = Math.Max(height, 0); this.format = format; px = new Color32[w * h]; if (!HasAlpha) Fill(255); }
        public override int width { get => w; set => throw new NotSupportedException("Texture2D width is read-only; use Resize"); }
        public override int height { get => h; set => throw new NotSupportedException("Texture2D height is read-only; use Resize"); }
        protected override Object InstantiateCopy() { var t = (Texture2D)MemberwiseClone(); t.px = (Color32[])px.Clone(); return t; }
        bool HasAlpha => format != TextureFormat.RGB24 && format != TextureFormat.RGB565;
        void Fill(byte alpha) { for (int i = 0; i < px.Length; i++) px[i].a = alpha; }
        /// <summary>
        /// For RGB24 and RGB565 this stub only forces alpha to 255, and red, green and blue keep
        /// all 8 bits. Unity's RGB565 texture stores 5, 6 and 5 bits, so the colours it reads back
        /// are coarser.
        /// </summary>
        Color32 Store(Color32 c) { if (!HasAlpha) c.a = 255; return c; }
        int Wrap(int v, int n) => n == 0 ? 0 : wrapMode == TextureWrapMode.Clamp ? Math.Clamp(v, 0, n - 1) : ((v % n) + n) % n;

        public Color GetPixel(int x, int y) => w * h == 0 ? Color.clear : (Color)px[Wrap(y, h) * w + Wrap(x, w)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = Store(color); }
        public Color[] GetPixels() => GetPixels(0, 0, w, h);
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            int bw = blockWidth, bh = blockHeight;
            Check(x, y, bw, bh); var r = new Color[bw * bh];
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = px[(y + j) * w + x + i];
            return r;
        }
        public Color32[] GetPixels32() => (Color32[])px.Clone();
        public void SetPixels(Color[] colors) => SetPixels(0, 0, w, h, colors);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            int bw = blockWidth, bh = blockHeight; var c = colors;
            Check(x, y, bw, bh); if (c.Length < bw * bh) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) px[(y + j) * w + x + i] = Store(c[j * bw + i]);
        }
        public void SetPixels32(Color32[] colors) => SetPixels32(0, 0, w, h, colors);
        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            int bw = blockWidth, bh = blockHeight; var c = colors;
            Check(x, y, bw, bh); if (c.Length < bw * bh) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) px[(y + j) * w + x + i] = Store(c[j * bw + i]);
        }
        void Check(int x, int y, int bw, int bh)
        { if (x < 0 || y < 0 || bw < 0 || bh < 0 || x + bw > w || y + bh > h) throw new ArgumentException($"Texture rectangle ({x},{y},{bw},{bh}) out of bounds ({w}x{h})"); }
        /// <summary>
        /// This Apply does nothing, because GetPixel and EncodeToPNG read px directly and so see
        /// changes at once. In Unity, Apply is the call that uploads SetPixel changes to the GPU
        /// for rendering.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
        public bool Resize(int width, int height) { w = width; h = height; px = new Color32[w * h]; if (!HasAlpha) Fill(255); return true; }
        // No renderer: the screen or render target has nothing to give, so the pixels are left as they are.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            bool alpha = img.SourceComp == StbImageSharp.ColorComponents.RedGreenBlueAlpha || img.SourceComp == StbImageSharp.ColorComponents.GreyAlpha;
            format = alpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            w = img.Width; h = img.Height; px = new Color32[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int s = ((h - 1 - y) * w + x) * 4; var d = img.Data;
                    px[y * w + x] = new Color32(d[s], d[s + 1], d[s + 2], d[s + 3]);
                }
            return true;
        }
        byte[] TopDown(int comp)
        {
            var b = new byte[w * h * comp];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    var c = px[y * w + x]; int o = ((h - 1 - y) * w + x) * comp;
                    b[o] = c.r; b[o + 1] = c.g; b[o + 2] = c.b; if (comp == 4) b[o + 3] = c.a;
                }
            return b;
        }
        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream(); int comp = HasAlpha ? 4 : 3;
            new StbImageWriteSharp.ImageWriter().WritePng(TopDown(comp), w, h, HasAlpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
            return ms.ToArray();
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public override string ToString() => name;
    }

    // There is no camera: frames come from WebCamTexture.SetFrame, which a test or the example calls.
    public class WebCamTexture : Texture
    {
        static readonly object gate = new object();
        static Color32[] frame; static int frameW, frameH, frameVersion;
        int seenVersion, seenFrame = -1;
        /// <summary>Not in Unity: hands every playing WebCamTexture a new camera frame (rows bottom-up, w*h pixels).
        /// After the first call one device, "Camera", is listed in devices.</summary>
        public static void SetFrame(Color32[] pixels, int width, int height)
        { lock (gate) { frame = (Color32[])pixels.Clone(); frameW = width; frameH = height; frameVersion++; } }
        public static WebCamDevice[] devices { get { lock (gate) return frameVersion == 0 ? new WebCamDevice[0] : new[] { new WebCamDevice { name = "Camera" } }; } }

        public string deviceName { get; set; }
        public int requestedWidth { get; set; }
        public int requestedHeight { get; set; }
        public bool isPlaying { get; private set; }
        public WebCamTexture() : this("", 0, 0) { }
        public WebCamTexture(int requestedWidth, int requestedHeight) : this("", requestedWidth, requestedHeight) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        { this.deviceName = deviceName; this.requestedWidth = requestedWidth; this.requestedHeight = requestedHeight; }
        /// <summary>
        /// Play only sets isPlaying. No device is opened, and deviceName, requestedWidth and
        /// requestedHeight are never read here, whereas Unity's Play starts the named camera.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        // Like Unity, the size is a small placeholder (16x16) until a frame has arrived.
        public override int width { get { lock (gate) return frameVersion == 0 ? 16 : frameW; } }
        public override int height { get { lock (gate) return frameVersion == 0 ? 16 : frameH; } }
        // True during the frame in which this texture first sees a new camera frame.
        public bool didUpdateThisFrame
        {
            get
            {
                lock (gate) if (isPlaying && frameVersion != seenVersion) { seenVersion = frameVersion; seenFrame = Time.frameCount; }
                return seenFrame == Time.frameCount;
            }
        }
        public Color32[] GetPixels32() { lock (gate) return frame == null ? new Color32[16 * 16] : (Color32[])frame.Clone(); }
    }
}
