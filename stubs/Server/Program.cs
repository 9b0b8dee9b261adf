// Stand-in of the print service's web API (NOT the real service): one ASP.NET Core minimal-API
// program, in memory, serving every URL the app calls on every host it names. The app reaches it
// as an HTTP proxy (http_proxy=http://127.0.0.1:PORT): Kestrel takes the absolute-form request
// targets and Request.Host tells the hosts apart. StubHost starts it in-process (tests) or from
// Main, together with the connection server stand-in (Connection.cs, Printers.cs).
//   dotnet run --project stubs/Server -- --port N --connect-port M     (0 or none = a free port)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;

namespace StubServer
{
    public static class StubHost
    {
        static WebApplication app;
        internal static Store S;

        /// <summary>Loads the seed data and printers, starts the connection server and the web API on 127.0.0.1.</summary>
        public static (int webPort, int connectPort) Start(int webPort = 0, int connectPort = 0)
        {
            Stop();
            string dir = AppContext.BaseDirectory;
            if (!File.Exists(Path.Combine(dir, "seed.json"))) dir = Path.GetDirectoryName(typeof(StubHost).Assembly.Location);
            S = new Store(Path.Combine(dir, "seed.json"));
            PrinterTable.Load(Path.Combine(dir, "printers.json"));
            int cp = ConnectionServer.Start(connectPort);
            var b = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = dir, Args = new string[0] });
            b.Logging.ClearProviders();
            b.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, webPort));
            app = b.Build();
            // "http://host//app/bug" (the code joins "…/" and "/app/bug") is the same URL as "/app/bug".
            app.Use((c, next) => { c.Request.Path = new PathString(Regex.Replace(c.Request.Path.Value ?? "/", "/{2,}", "/")); return next(c); });
            app.UseRouting();
            Endpoints.MapAccount(app);
            Endpoints.MapModels(app);
            Endpoints.MapOthers(app);
            app.StartAsync().GetAwaiter().GetResult();
            return (new Uri(app.Urls.First()).Port, cp);
        }

        public static void Stop()
        {
            ConnectionServer.Stop();
            if (app == null) return;
            app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)app).Dispose();
            app = null;
        }

        /// <summary>The last code sent by app/code or app/emailCode to this phone number or e-mail address.</summary>
        public static string LastCode(string phoneOrEmail)
        {
            var s = S;
            if (s == null || phoneOrEmail == null) return null;
            lock (s) return s.Sent.TryGetValue(phoneOrEmail.Trim().ToLowerInvariant(), out var c) ? c : null;
        }

        /// <summary>The reports received by app/bug, one text each (form fields as "key=value" lines).</summary>
        public static IReadOnlyList<string> Bugs
        {
            get { var s = S; if (s == null) return new string[0]; lock (s) return s.Bugs.ToArray(); }
        }

        public static void Main(string[] args)
        {
            int web = 0, connect = 0;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port") web = int.Parse(args[++i]);
                else if (args[i] == "--connect-port") connect = int.Parse(args[++i]);
            var (w, c) = Start(web, connect);
            Console.WriteLine("web port: " + w);
            Console.WriteLine("connect port: " + c);
            Console.WriteLine("(the web API stand-in; point the app at it with http_proxy=http://127.0.0.1:" + w + ")");
            var done = new ManualResetEventSlim();
            app.Lifetime.ApplicationStopping.Register(done.Set); // Ctrl+C, SIGTERM
            AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
            done.Wait();
            Stop();
        }
    }

    /// <summary>One request: its form (query, url-encoded or multipart fields), files, language and session user.</summary>
    class Req
    {
        public HttpContext C;
        public readonly Dictionary<string, string> F = new Dictionary<string, string>();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public string this[string k] => F.TryGetValue(k, out var v) ? v ?? "" : "";
        public int Int(string k, int def) => int.TryParse(this[k], out int v) ? v : def;
        public string Lang => this["country"] == "cn" || this["country"] == "tw" ? this["country"] : "us";
        public User User => StubHost.S.SessionUser(C.Request.Cookies["PHPSESSID"]);

        public static async Task<Req> Read(HttpContext c)
        {
            var r = new Req { C = c };
            foreach (var q in c.Request.Query) r.F[q.Key] = q.Value.ToString();
            if (c.Request.HasFormContentType)
            {
                var form = await c.Request.ReadFormAsync();
                foreach (var f in form) r.F[f.Key] = f.Value.ToString();
                foreach (var f in form.Files)
                {
                    var ms = new MemoryStream();
                    await f.CopyToAsync(ms);
                    r.Files[f.Name] = ms.ToArray();
                }
            }
            else if (c.Request.ContentLength > 0 || c.Request.Headers.TransferEncoding.Count > 0)
            {
                string body = await new StreamReader(c.Request.Body).ReadToEndAsync();
                foreach (var f in QueryHelpers.ParseQuery(body)) r.F[f.Key] = f.Value.ToString();
            }
            return r;
        }
    }

    static partial class Endpoints
    {
        const string PrintHub = "www.printhub.example", AppSite = "www.appsite.example", Ads = "www.ads.example",
            Update = "www.update.example", ModelPrint = "www.modelprint.example", Help = "www.help-portal.example";
        static Store S => StubHost.S;
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>Serves path (GET or POST) on the given hosts, and on 127.0.0.1 / localhost for direct calls.</summary>
        static void On(WebApplication app, string hosts, string path, Func<Req, IResult> handler) =>
            app.MapMethods("/" + path, new[] { "GET", "POST" }, async (HttpContext c) =>
            {
                var r = await Req.Read(c);
                lock (S) return handler(r);
            }).RequireHost(hosts.Split(',').Concat(new[] { "127.0.0.1", "localhost" }).ToArray());

        static Dictionary<string, object> O(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
            return d;
        }
        static IResult J(object o) => Results.Json(o, Json);
        /// <summary>errorCode 0 (a JSON number) with the localized "ok" msg and the given fields.</summary>
        static IResult Ok(Req r, params object[] kv) => J(O(new object[] { "errorCode", 0, "msg", S.M("ok", r.Lang) }.Concat(kv).ToArray()));
        static IResult Err(Req r, string key, params object[] kv) => J(O(new object[] { "errorCode", 1, "msg", S.M(key, r.Lang) }.Concat(kv).ToArray()));
        static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        static string Str(int n) => n.ToString();
    }
}
