// Stand-in for the Unity engine: Application, PlayerPrefs (kept in a file), Debug, Input (devices set by a test or the
// example), Screen, SystemInfo, Random and their enums (plain .NET replacement, members the project calls).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        static string persistent, data;
        /// <summary>Settable; defaults to a folder under the temp directory, created when read.</summary>
        public static string persistentDataPath { get => Folder(ref persistent, "persistentData"); set => persistent = value; }
        public static string dataPath { get => Folder(ref data, "Data"); set => data = value; }
        static string Folder(ref string path, string name)
        {
            path ??= Path.Combine(Path.GetTempPath(), "unity-standin", name);
            Directory.CreateDirectory(path);
            return path;
        }
        /// <summary>Settable; defaults to the language of the current UI culture.</summary>
        public static SystemLanguage systemLanguage { get; set; } = LanguageOf(CultureInfo.CurrentUICulture);
        static SystemLanguage LanguageOf(CultureInfo c)
        {
            if (c.TwoLetterISOLanguageName == "zh") return SystemLanguage.Chinese;
            while (!c.IsNeutralCulture && !Equals(c.Parent, CultureInfo.InvariantCulture) && !Equals(c.Parent, c)) c = c.Parent;
            return Enum.TryParse(c.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.English;
        }
        /// <summary>Every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> OpenedUrls = new();
        /// <summary>Set by Quit.</summary>
        public static bool QuitRequested;
        public static void OpenURL(string url) { lock (OpenedUrls) OpenedUrls.Add(url); }
        public static void Quit() => QuitRequested = true;
        static readonly List<string> captures = new();
        /// <summary>Written at the end of the frame; with no renderer the capture is blank, as ReadPixels leaves a texture.</summary>
        public static void CaptureScreenshot(string filename) { lock (captures) captures.Add(filename); }
        internal static void WriteCaptures()
        {
            string[] files;
            lock (captures) { files = captures.ToArray(); captures.Clear(); }
            foreach (var f in files) File.WriteAllBytes(f, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
        }
    }

    /// <summary>Preferences in the file PlayerPrefs.txt of persistentDataPath (re-read when that path changes).</summary>
    public static class PlayerPrefs
    {
        static readonly object gate = new();
        static Dictionary<string, object> prefs;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, object> Prefs
        {
            get
            {
                var file = FilePath;
                if (prefs != null && loadedFrom == file) return prefs;
                prefs = new Dictionary<string, object>();
                loadedFrom = file;
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        prefs[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                return prefs;
            }
        }
        public static void Save()
        {
            lock (gate)
                File.WriteAllLines(FilePath, Prefs.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
                    + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        static void Set(string key, object value) { lock (gate) { Prefs[key] = value; Save(); } }
        static T Get<T>(string key, T defaultValue) { lock (gate) return Prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
    }

    public static class Debug
    {
        /// <summary>Raised for every message: (type, message) with type "Log", "Warning", "Error" or "Exception".</summary>
        public static event Action<string, string> Logged;
        public static void Log(object message) => Write("Log", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
        static void Write(string type, object message)
        {
            var text = message?.ToString() ?? "Null";
            Console.WriteLine(type == "Log" ? text : type + ": " + text);
            Logged?.Invoke(type, text);
        }
    }

    /// <summary>Devices read what a test or the example sets through SetTouches, PressKey, SetMousePosition,
    /// SetAcceleration and SetLocation.</summary>
    public static class Input
    {
        static Touch[] current = new Touch[0];
        static bool fresh;
        static readonly HashSet<KeyCode> up = new(), pressed = new(), releasing = new();

        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();
        public static Touch GetTouch(int index) => current[index];
        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; private set; }
        public static LocationService location { get; } = new LocationService();
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>Touches seen from the next frame; one frame later Began / Moved turn Stationary and Ended / Canceled
        /// go away. The first touch also moves mousePosition, as on a phone.</summary>
        public static void SetTouches(params Touch[] touches) { current = (Touch[])touches.Clone(); fresh = true; }
        /// <summary>A tap: the key is down during the next frame and up during the one after.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);
        /// <summary>Turns the location service on (isEnabledByUser) with this position.</summary>
        public static void SetLocation(float latitude, float longitude, float altitude = 0f) =>
            location.Set(new LocationInfo(latitude, longitude, altitude, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0));

        internal static void BeginFrame()
        {
            up.Clear();
            foreach (var k in releasing) up.Add(k);
            releasing.Clear();
            foreach (var k in pressed) releasing.Add(k);
            pressed.Clear();
            if (!fresh)
                current = current.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                    .Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = default; return t; }).ToArray();
            fresh = false;
            if (current.Length > 0) mousePosition = new Vector3(current[0].position.x, current[0].position.y, 0);
            location.Tick();
        }
        internal static void Reset()
        {
            current = new Touch[0];
            fresh = false;
            foreach (var s in new[] { up, pressed, releasing }) s.Clear();
            mousePosition = acceleration = default;
            location.Set(null);
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public sealed class LocationService
    {
        LocationInfo? fix;
        public bool isEnabledByUser => fix.HasValue;
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData => status == LocationServiceStatus.Running ? fix.Value : default;
        /// <summary>Initializing, then Running from the next frame (Failed at once when the user has location off).</summary>
        public void Start(float desiredAccuracyInMeters = 10f, float updateDistanceInMeters = 10f) =>
            status = isEnabledByUser ? LocationServiceStatus.Initializing : LocationServiceStatus.Failed;
        public void Stop() => status = LocationServiceStatus.Stopped;
        internal void Set(LocationInfo? info) { fix = info; if (info == null) status = LocationServiceStatus.Stopped; }
        internal void Tick() { if (status == LocationServiceStatus.Initializing) status = LocationServiceStatus.Running; }
    }
    public readonly struct LocationInfo
    {
        public LocationInfo(float latitude, float longitude, float altitude, double timestamp) { this.latitude = latitude; this.longitude = longitude; this.altitude = altitude; this.timestamp = timestamp; }
        public float latitude { get; }
        public float longitude { get; }
        public float altitude { get; }
        /// <summary>Seconds since 1970.</summary>
        public double timestamp { get; }
    }
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public static class Screen
    {
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
    }

    public static class SystemInfo
    {
        /// <summary>Stable per machine and user: an MD5 of their names, as hex.</summary>
        public static string deviceUniqueIdentifier { get; } =
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }

    public static class Random
    {
        static readonly System.Random rng = new();
        /// <summary>An int in [min, max) (min when the range is empty).</summary>
        public static int Range(int min, int max) { lock (rng) return max > min ? rng.Next(min, max) : min; }
    }

    public enum KeyCode
    {
        Escape = 27,
    }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
        Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown,
    }
}
