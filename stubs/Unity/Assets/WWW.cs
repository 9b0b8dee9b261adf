// Stand-in for the Unity engine: WWW and WWWForm (plain .NET replacement, members the project calls).
// WWW does real HTTP with one static HttpClient (it follows HttpClient.DefaultProxy, i.e. http_proxy) on a
// background task; "file://" URLs read the local file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        // Asks HttpClient.DefaultProxy on every request, so a proxy set after the first request still counts.
        sealed class DefaultProxyRelay : IWebProxy
        {
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri u) => HttpClient.DefaultProxy.GetProxy(u);
            public bool IsBypassed(Uri u) => HttpClient.DefaultProxy.IsBypassed(u);
        }
        /// <summary>
        /// Here a request gives up after 30 seconds, and Run reports "Request timeout" as the
        /// error. Unity's WWW sets no time limit of this kind.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            Proxy = new DefaultProxyRelay(), UseProxy = true, UseCookies = false,
            AutomaticDecompression = DecompressionMethods.All, ConnectTimeout = TimeSpan.FromSeconds(30)
        }) { Timeout = TimeSpan.FromSeconds(30) };

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] body = new byte[0];
        long received, expected = -1;
        AssetBundle bundle;
        public string url { get; }
        public bool isDone => done;
        public string error { get; private set; }
        public float progress => done ? 1f : expected > 0 ? Math.Min(0.99f, (float)Interlocked.Read(ref received) / expected) : 0f;
        public float uploadProgress { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        // As in Unity (downloads are polled once a frame), a yielded WWW resumes in a later frame than the one that made it.
        readonly int madeInFrame = Time.frameCount;
        public override bool keepWaiting => !done || Time.frameCount == madeInFrame;

        public WWW(string url) : this(url, null, (Hashtable)null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            var h = new List<KeyValuePair<string, string>>();
            if (headers != null) foreach (DictionaryEntry e in headers) h.Add(new KeyValuePair<string, string>(e.Key.ToString(), e.Value?.ToString() ?? ""));
            Task.Run(() => Run(postData, h));
        }

        async Task Run(byte[] post, List<KeyValuePair<string, string>> headers)
        {
            try
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) { ReadFile(); return; }
                using var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (post != null)
                {
                    req.Content = new ByteArrayContent(post);
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                foreach (var kv in headers)
                {
                    if (kv.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) { if (req.Content != null) { req.Content.Headers.Remove("Content-Type"); req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value); } }
                    else if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value)) req.Content?.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                }
                using var resp = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                uploadProgress = 1f;
                var rh = new Dictionary<string, string> { ["STATUS"] = $"HTTP/{resp.Version} {(int)resp.StatusCode} {resp.ReasonPhrase}" };
                foreach (var x in resp.Headers.Concat(resp.Content.Headers)) rh[x.Key.ToUpperInvariant()] = string.Join(", ", x.Value);
                responseHeaders = rh;
                expected = resp.Content.Headers.ContentLength ?? -1;
                var ms = new MemoryStream(); var buf = new byte[81920]; int n;
                using (var s = await resp.Content.ReadAsStreamAsync(cancel.Token))
                    while ((n = await s.ReadAsync(buf, 0, buf.Length, cancel.Token)) > 0) { ms.Write(buf, 0, n); Interlocked.Add(ref received, n); }
                body = ms.ToArray();
                if (!resp.IsSuccessStatusCode) error = $"{(int)resp.StatusCode} {resp.ReasonPhrase}";
            }
            catch (OperationCanceledException) { error = cancel.IsCancellationRequested ? "aborted" : "Request timeout"; }
            catch (Exception e) { error = (e.InnerException ?? e).Message; }
            finally { done = true; }
        }

        void ReadFile()
        {
            string path = Uri.UnescapeDataString(url.Substring(5).TrimStart('/'));
            if (!(path.Length > 1 && path[1] == ':')) path = "/" + path;   // "file:///C:/x" on Windows, "file:///x" or "file:////x" elsewhere
            if (File.Exists(path)) { body = File.ReadAllBytes(path); expected = received = body.Length; }
            else error = "Couldn't open file " + path;
            uploadProgress = 1f;
        }

        public byte[] bytes => done ? body : new byte[0];
        public string text
        {
            get
            {
                var b = bytes; int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        // A new texture on each get; data that is not an image gives a small blank texture, like Unity.
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (!t.LoadImage(bytes)) { t = new Texture2D(8, 8); t.SetPixels32(Enumerable.Repeat(new Color32(255, 255, 255, 255), 64).ToArray()); }
                return t;
            }
        }
        public AssetBundle assetBundle => done && error == null ? bundle ??= new AssetBundle(body) : null;
        public void Dispose() => cancel.Cancel();

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class WWWForm
    {
        /// <summary>
        /// This stub uses one fixed boundary for every form, unlike Unity's WWWForm, which makes a
        /// random boundary for each form.
        /// </summary>
        const string Boundary = "UnityStandInFormBoundary7e1d2f";
        readonly List<(string name, string value)> fields = new List<(string, string)>();
        readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
        public void AddField(string fieldName, string value) => fields.Add((fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, null);
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
            => files.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));

        string ContentType => files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + Boundary;
        public Hashtable headers => new Hashtable { ["Content-Type"] = ContentType };
        public byte[] data
        {
            get
            {
                if (files.Count == 0) return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(f.value))));
                var ms = new MemoryStream();
                void W(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                foreach (var f in fields)
                    W($"--{Boundary}\r\nContent-Type: text/plain; charset=\"utf-8\"\r\nContent-Disposition: form-data; name=\"{f.name}\"\r\n\r\n{f.value}\r\n");
                foreach (var f in files)
                {
                    W($"--{Boundary}\r\nContent-Type: {f.mime}\r\nContent-Disposition: form-data; name=\"{f.name}\"; filename=\"{f.file}\"\r\n\r\n");
                    ms.Write(f.data, 0, f.data.Length); W("\r\n");
                }
                W($"--{Boundary}--\r\n");
                return ms.ToArray();
            }
        }
    }
}
