// Stand-in of the print service's web API (NOT the real service): its in-memory store. The data
// come from seed.json; images are blank placeholder PNGs (a tiny PNG encoder), model files are
// binary STL generated from each part's size, a photo becomes a relief STL, a user's QR image is
// drawn from the ZXing.Net matrix, and fonts are the machine's TrueType files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace StubServer
{
    class User
    {
        public string Uid, Mobile, Prefix = "1", Email, Password, Realname, Sex = "0", Info = "", Province = "", City = "",
            Level = "1", Levelname = "", Money = "0", Integral = "0", Consume = "0", IsAdmin = "0", Head;
    }
    class Category { public string Id, Name, IsRecommend = "0"; public List<Category> Child = new List<Category>(); }
    class Part { public string Id, Name, State = "1", Support = "1"; public double[] Size = { 20, 20, 20 }; public int Prints; }
    class Comment { public string Uid, Content, Time; }
    class Model
    {
        public string Id, Name, Uid, Type, Price = "0.00", Time, Source = "upload", Image; // Source: upload | modeling
        public bool Rec; public List<string> Likes = new List<string>();
        public List<Part> Parts = new List<Part>(); public List<Comment> Comments = new List<Comment>();
    }
    class Album { public string Id, Uid, Name; public List<string> Models = new List<string>(); }
    class PrintRec { public string Uid, Id, AttachmentId, Layer, Fill, Speed, Support, Substrate, PrintTime, Time; }
    class Country { public string Id, MobilePrefix; [JsonPropertyName("country")] public string Name; }
    class City { public string Name, Province; public double Lat, Lon; }
    class Ad { public string Name, Url, Image; }
    class Resource { public string Id, Name, Type = "0", File, ImageFlag = "0"; public double[] Size; }

    class Seed
    {
        public string Md5Key, LatestVersion, ApkUrl, FontsTime, SealsTime;
        public Dictionary<string, string[]> Messages;
        public List<Country> Countries; public List<City> Cities; public List<User> Users;
        public List<Category> Categories; public List<Model> Models; public List<Album> Albums; public List<PrintRec> Prints;
        public Dictionary<string, List<Ad>> Ads; public List<Resource> Fonts, Seals;
    }

    class Store
    {
        public const string Files = "http://www.printhub.example/files/";
        public Seed D;
        public readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();   // PHPSESSID -> uid
        public readonly Dictionary<string, string> Codes = new Dictionary<string, string>();      // phone / e-mail -> code (until used)
        public readonly Dictionary<string, string> Sent = new Dictionary<string, string>();       // phone / e-mail -> last code sent
        public readonly Dictionary<string, string> Validated = new Dictionary<string, string>();  // return_code -> phone / e-mail
        public readonly Dictionary<string, (byte[] Data, string Type)> FileData = new Dictionary<string, (byte[], string)>();
        public readonly List<string> Bugs = new List<string>();
        int next = 1000;

        public Store(string seedPath)
        {
            var o = new JsonSerializerOptions { IncludeFields = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower };
            D = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), o);
            foreach (var m in D.Models)
                for (int i = 0; i < m.Parts.Count; i++)
                {
                    m.Parts[i].Id ??= m.Id + "0" + (i + 1);
                    m.Parts[i].Name ??= m.Name + (m.Parts.Count > 1 ? " " + (i + 1) : "");
                    Put("a" + m.Parts[i].Id + ".stl", Stl(Box(m.Parts[i].Size)), "model/stl");
                }
            foreach (var s in D.Seals)
                Put("seal_" + s.Id + ".stl", Stl(s.ImageFlag == "0" ? Cylinder(s.Size) : Box(s.Size)), "model/stl");
        }

        public string NewId() => (++next).ToString();
        public string M(string key, string lang) =>
            D.Messages.TryGetValue(key, out var t) ? t[lang == "cn" ? 1 : lang == "tw" ? 2 : 0] : key;
        public User UserById(string uid) => D.Users.FirstOrDefault(u => u.Uid == uid);
        public User Account(string name) => string.IsNullOrEmpty(name) ? null
            : D.Users.FirstOrDefault(u => u.Mobile == name || string.Equals(u.Email, name, StringComparison.OrdinalIgnoreCase));
        public User SessionUser(string sid) => sid != null && Sessions.TryGetValue(sid, out var uid) ? UserById(uid) : null;
        public string NewSession(User u)
        {
            string sid = Convert.ToHexString(RandomNumberGenerator.GetBytes(13)).ToLowerInvariant();
            Sessions[sid] = u.Uid;
            return sid;
        }
        public Model ModelById(string id) => D.Models.FirstOrDefault(m => m.Id == id);
        public (Model, Part) PartById(string id) =>
            D.Models.SelectMany(m => m.Parts.Select(p => (m, p))).FirstOrDefault(x => x.p.Id == id);

        // ---------- files ----------
        public string Put(string name, byte[] data, string type) { FileData[name] = (data, type); return Files + name; }
        public string StlUrl(Part p) => Files + "a" + p.Id + ".stl";
        public int StlSize(Part p) => FileData.TryGetValue("a" + p.Id + ".stl", out var f) ? f.Data.Length : 0;
        public string HeadUrl(User u) => u.Head ?? Files + "head_" + u.Uid + "_100x100.png";

        /// <summary>A stored file; else a blank placeholder for any .png name (size from a "_WxH" suffix); else a font.</summary>
        public (byte[] Data, string Type)? GetFile(string name)
        {
            if (FileData.TryGetValue(name, out var f)) return f;
            if (name.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
            {
                var m = Regex.Match(name, @"_(\d{1,4})x(\d{1,4})\.png$");
                int w = m.Success ? Math.Clamp(int.Parse(m.Groups[1].Value), 1, 2048) : 100, h = m.Success ? Math.Clamp(int.Parse(m.Groups[2].Value), 1, 2048) : 100;
                uint hash = 2166136261; foreach (char c in name) hash = (hash ^ c) * 16777619;
                var px = new byte[w * h * 3];
                for (int i = 0; i < px.Length; i += 3) { px[i] = (byte)(160 + hash % 80); px[i + 1] = (byte)(160 + hash / 80 % 80); px[i + 2] = (byte)(160 + hash / 6400 % 80); }
                FileData[name] = (Png(w, h, px), "image/png");
                return FileData[name];
            }
            var font = Regex.Match(name, @"^font_(\w+)\.ttf$");
            var res = font.Success ? D.Fonts.FirstOrDefault(x => x.Id == font.Groups[1].Value) : null;
            if (res == null) return null;
            foreach (var dir in new[] { "/usr/share/fonts", "/usr/local/share/fonts" })
                if (Directory.Exists(dir))
                {
                    string path = Directory.EnumerateFiles(dir, res.File, SearchOption.AllDirectories).FirstOrDefault();
                    if (path != null) return (File.ReadAllBytes(path), "font/ttf");
                }
            return null; // no such font on this machine: 404
        }

        // ---------- PNG (RGB, 8 bit, no filtering) ----------
        static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; return c;
        }).ToArray();

        public static byte[] Png(int w, int h, byte[] rgb)
        {
            var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            void Chunk(string type, byte[] data)
            {
                var t = Encoding.ASCII.GetBytes(type);
                ms.Write(BE((uint)data.Length)); ms.Write(t); ms.Write(data);
                uint c = 0xFFFFFFFF;
                foreach (byte b in t.Concat(data)) c = CrcTable[(c ^ b) & 0xFF] ^ (c >> 8);
                ms.Write(BE(c ^ 0xFFFFFFFF));
            }
            Chunk("IHDR", BE((uint)w).Concat(BE((uint)h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < h; y++) { z.WriteByte(0); z.Write(rgb, y * w * 3, w * 3); }
            Chunk("IDAT", raw.ToArray());
            Chunk("IEND", new byte[0]);
            return ms.ToArray();
        }
        static byte[] BE(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        /// <summary>The QR image of a text, 8 pixels a module (ZXing adds the quiet zone).</summary>
        public static byte[] Qr(string text)
        {
            var m = new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, 0, 0);
            int s = 8, n = m.Width * s;
            var px = Enumerable.Repeat((byte)255, n * n * 3).ToArray();
            for (int y = 0; y < m.Height; y++)
                for (int x = 0; x < m.Width; x++)
                    if (m[x, y])
                        for (int dy = 0; dy < s; dy++)
                            Array.Clear(px, ((y * s + dy) * n + x * s) * 3, s * 3);
            return Png(n, n, px);
        }

        // ---------- STL ----------
        public static byte[] Stl(List<float[]> tris)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(new byte[80]); w.Write((uint)tris.Count);
            foreach (var t in tris)
            {
                float ax = t[3] - t[0], ay = t[4] - t[1], az = t[5] - t[2], bx = t[6] - t[0], by = t[7] - t[1], bz = t[8] - t[2];
                float nx = ay * bz - az * by, ny = az * bx - ax * bz, nz = ax * by - ay * bx, l = MathF.Sqrt(nx * nx + ny * ny + nz * nz);
                if (l > 0) { nx /= l; ny /= l; nz /= l; }
                w.Write(nx); w.Write(ny); w.Write(nz);
                foreach (float f in t) w.Write(f);
                w.Write((ushort)0);
            }
            return ms.ToArray();
        }

        static void Quad(List<float[]> t, float[] a, float[] b, float[] c, float[] d)
        {
            t.Add(a.Concat(b).Concat(c).ToArray());
            t.Add(a.Concat(c).Concat(d).ToArray());
        }

        /// <summary>A closed height field: W x D mm, heights h[i, j] (i along x, j along y), on z = 0.</summary>
        public static List<float[]> HeightField(float W, float D, float[,] h)
        {
            int nx = h.GetLength(0), ny = h.GetLength(1);
            var t = new List<float[]>();
            float X(int i) => W * i / (nx - 1); float Y(int j) => D * j / (ny - 1);
            float[] P(int i, int j, bool top) => new[] { X(i), Y(j), top ? h[i, j] : 0f };
            for (int i = 0; i < nx - 1; i++)
                for (int j = 0; j < ny - 1; j++)
                {
                    Quad(t, P(i, j, true), P(i + 1, j, true), P(i + 1, j + 1, true), P(i, j + 1, true));
                    Quad(t, P(i, j, false), P(i, j + 1, false), P(i + 1, j + 1, false), P(i + 1, j, false));
                }
            for (int i = 0; i < nx - 1; i++)
            {
                Quad(t, P(i, 0, false), P(i + 1, 0, false), P(i + 1, 0, true), P(i, 0, true));
                Quad(t, P(i, ny - 1, false), P(i, ny - 1, true), P(i + 1, ny - 1, true), P(i + 1, ny - 1, false));
            }
            for (int j = 0; j < ny - 1; j++)
            {
                Quad(t, P(0, j, false), P(0, j, true), P(0, j + 1, true), P(0, j + 1, false));
                Quad(t, P(nx - 1, j, false), P(nx - 1, j + 1, false), P(nx - 1, j + 1, true), P(nx - 1, j, true));
            }
            return t;
        }

        public static List<float[]> Box(double[] s) =>
            HeightField((float)s[0], (float)s[1], new float[,] { { (float)s[2], (float)s[2] }, { (float)s[2], (float)s[2] } });

        public static List<float[]> Cylinder(double[] s)
        {
            var t = new List<float[]>();
            float rx = (float)s[0] / 2, ry = (float)s[1] / 2, hz = (float)s[2];
            const int n = 48;
            float[] P(int k, float z) => new[] { rx + rx * MathF.Cos(2 * MathF.PI * k / n), ry + ry * MathF.Sin(2 * MathF.PI * k / n), z };
            for (int k = 0; k < n; k++)
            {
                t.Add(new[] { rx, ry, hz }.Concat(P(k, hz)).Concat(P(k + 1, hz)).ToArray());
                t.Add(new[] { rx, ry, 0f }.Concat(P(k + 1, 0)).Concat(P(k, 0)).ToArray());
                Quad(t, P(k, 0), P(k + 1, 0), P(k + 1, hz), P(k, hz));
            }
            return t;
        }

        /// <summary>
        /// The relief of an image: width mm across, depth by the image's aspect, baseHeight mm of
        /// base plus up to height mm where the picture is dark (light when inverted).
        /// </summary>
        public static byte[] Relief(byte[] image, float width, float height, float baseHeight, bool invert)
        {
            var img = StbImageSharp.ImageResult.FromMemory(image, StbImageSharp.ColorComponents.Grey);
            int g = 64, nx = img.Width >= img.Height ? g : Math.Max(2, g * img.Width / img.Height),
                ny = img.Height >= img.Width ? g : Math.Max(2, g * img.Height / img.Width);
            var h = new float[nx, ny];
            for (int i = 0; i < nx; i++)
                for (int j = 0; j < ny; j++)
                {
                    int x = i * (img.Width - 1) / (nx - 1), y = (ny - 1 - j) * (img.Height - 1) / (ny - 1); // image row 0 at the back
                    float v = img.Data[y * img.Width + x] / 255f;
                    h[i, j] = baseHeight + height * (invert ? v : 1 - v);
                }
            return Stl(HeightField(width, width * img.Height / img.Width, h));
        }
    }
}
