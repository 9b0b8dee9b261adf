// Plain stand-in of the connection server that relays commands to printers: a TCP listener on
// 127.0.0.1 speaking ServerConnection's line protocol (login, APPLogin / APPVerify with CRC-16,
// APPConnect3D / APPDisConnect3D / APPUnbind3D, BEAT, APPTo3D, APPPrint, Stop/Pause/ResumePrint),
// simulating one printer per serial of PrinterTable.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StubServer
{
    public static class ConnectionServer
    {
        public static int BeatMs = 200;                                           // status period (real time)
        public static readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>(); // every line the app sent
        public const string FileHost = "http://www.printhub.example/files/";      // photo_<sn>.png, print_<sn>.png
        const string Key = "APP_VERIFY_KEY_PLACEHOLDER";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly List<Conn> conns = new List<Conn>();
        static readonly HashSet<Printer> active = new HashSet<Printer>();
        static TcpListener listener;
        static int generation;

        class Conn
        {
            public TcpClient Client; public string Device = "", Uid, Challenge, Sn; public bool Verified;
            public void Send(string line) => Write(line + "\n");
            public void Write(string text)
            {
                var b = Encoding.UTF8.GetBytes(text);
                lock (this) try { Client.GetStream().Write(b, 0, b.Length); } catch (Exception) { Client.Close(); }
            }
        }

        public static int Start(int port)
        {
            Stop();
            var l = listener = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            int gen = generation;
            new Thread(() => Accept(l)) { IsBackground = true }.Start();
            new Thread(() => { while (gen == generation) { Thread.Sleep(BeatMs); if (gen == generation) Tick(); } }) { IsBackground = true }.Start();
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        public static void Stop()
        {
            generation++;
            listener?.Stop(); listener = null;
            lock (conns) { foreach (var c in conns) c.Client.Close(); conns.Clear(); }
            lock (active) active.Clear();
        }

        /// <summary>Writes text as it is (no newline added) to every connection, so a test can send a line in parts.</summary>
        public static void Write(string text)
        {
            lock (conns) foreach (var c in conns) c.Write(text);
        }

        /// <summary>CRC-16/MODBUS (reflected poly 0xA001, init 0xFFFF, no final xor).</summary>
        public static int Crc16(byte[] data)
        {
            int crc = 0xFFFF;
            foreach (byte b in data) { crc ^= b; for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1; }
            return crc;
        }

        static void Accept(TcpListener l)
        {
            while (true)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            client.SendTimeout = 3000;
            var c = new Conn { Client = client };
            lock (conns) conns.Add(c);
            try
            {
                c.Send("login");
                var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.TrimEnd('\r');
                    Received.Enqueue(line);
                    if (!Handle(c, line)) break;
                }
            }
            catch (Exception) { }
            lock (conns) conns.Remove(c);
            client.Close();
        }

        static bool Handle(Conn c, string line)
        {
            int colon = line.IndexOf(':');
            string cmd = colon < 0 ? line : line.Substring(0, colon + 1), arg = colon < 0 ? "" : line.Substring(colon + 1);
            string[] a = arg.Split('|');
            switch (cmd)
            {
                case "APPLogin:":
                    c.Device = a[0]; c.Uid = a.Length > 2 ? a[2] : null; c.Verified = false;
                    c.Challenge = "APPLogin:" + Random.Shared.Next().ToString("x8");
                    c.Send(c.Challenge);
                    return true;
                case "APPVerify:":
                    bool ok = c.Challenge != null && int.TryParse(arg, NumberStyles.HexNumber, Inv, out int v)
                        && v == Crc16(Encoding.UTF8.GetBytes(Key + c.Challenge));
                    string r = !ok ? "2" : PrinterTable.Get(c.Device)?.Locked == true ? "3" : "0";
                    c.Verified = r == "0";
                    c.Send("APPVerify:" + r);
                    return true;
                case "BEAT:": c.Send("BEAT:"); return true;
                case "APPOut:": return false;
            }
            if (!c.Verified) return true;
            var p = PrinterTable.Get(a.Length > 1 ? a[1] : null);
            string uid = a[0];
            switch (cmd)
            {
                case "APPConnect3D:": c.Send("APPConnect3D:" + Connect(c, p, uid)); break;
                case "APPDisConnect3D:": case "APPUnbind3D:":
                    bool mine = p != null && p.BoundUid == uid;
                    if (mine) { p.Connected = false; if (cmd == "APPUnbind3D:") PrinterTable.Unbind(p.Sn); if (c.Sn == p.Sn) c.Sn = null; }
                    c.Send(cmd + (mine ? "0" : "1"));
                    break;
                case "APPTo3D:": if ((p = PrinterTable.Get(c.Sn)) != null) Command(c, p, arg.Trim()); break;
                case "APPPrint:": c.Send(Print(PrinterTable.Get(c.Sn), arg)); break;
                case "StopPrint:": case "PausePrint:": case "ResumePrint:":
                    if ((p = PrinterTable.Get(c.Sn)) != null)
                        lock (p)
                        {
                            if (cmd == "StopPrint:") { p.State = 0; p.Preparing = false; p.Pending.Clear(); }
                            else if (cmd == "PausePrint:" && p.State == 1) p.State = 2;
                            else if (cmd == "ResumePrint:" && p.State == 2) p.State = 1;
                        }
                    c.Send(cmd);
                    break;
            }
            return true;
        }

        static string Connect(Conn c, Printer p, string uid)
        {
            if (p == null) return "2";
            lock (p)
            {
                if (p.BoundUid != null && p.BoundUid != uid) return "1";
                if (!p.Online) return "3";
                PrinterTable.Bind(p.Sn, uid);
                foreach (var o in PrinterTable.BoundTo(uid)) o.Connected = false;
                p.Connected = true; p.LastConnTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                c.Sn = p.Sn; c.Uid = uid;
                lock (active) active.Add(p);
                return string.Join("|", "0", p.ShowL, p.ShowW, p.ShowH, p.Nozzle, p.ActualL, p.ActualW, p.ActualH, p.LedVer, p.Wire, p.GoodsVersion, p.Sn);
            }
        }

        // G-code and the TakePhoto request sent as "APPTo3D:<command>".
        static void Command(Conn c, Printer p, string g)
        {
            if (g.StartsWith("TakePhoto"))
            {
                if (p.HasCamera) c.Send("showPhoto:{\"url\":\"" + FileHost + "photo_" + p.Sn + ".png\"}");
                return;
            }
            string[] t = g.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            double? N(char axis) => t.Skip(1).Where(s => char.ToUpperInvariant(s[0]) == axis && double.TryParse(s.Substring(1), NumberStyles.Float, Inv, out _))
                .Select(s => (double?)double.Parse(s.Substring(1), Inv)).FirstOrDefault();
            lock (p)
                switch (t.Length > 0 ? t[0].ToUpperInvariant() : "")
                {
                    case "M104": p.Target = (int)(N('S') ?? p.Target); break;
                    case "M220": p.Speed = (int)(N('S') ?? p.Speed); break;
                    case "M221": p.Flow = (int)(N('S') ?? p.Flow); break;
                    case "M206": p.Offset = (float)(N('Z') ?? p.Offset); break;
                    case "M106": // "M106 <floor fan %> <print fan %>"
                        var f = t.Skip(1).Select(s => int.TryParse(s, out int x) ? x : -1).Where(x => x >= 0).ToArray();
                        if (f.Length > 0) p.FanFloor = f[0];
                        if (f.Length > 1) p.FanPrint = f[1];
                        break;
                    case "G90": p.Relative = false; break;
                    case "G91": p.Relative = true; break;
                    case "G28":
                        bool all = !"XYZ".Any(x => N(x).HasValue);
                        if (all || N('X').HasValue) p.X = 0;
                        if (all || N('Y').HasValue) p.Y = 0;
                        if (all || N('Z').HasValue) p.Z = 0;
                        break;
                    case "G0": case "G1":
                        double Move(double cur, char x) => N(x) is double d ? (p.Relative ? cur + d : d) : cur;
                        p.X = Move(p.X, 'X'); p.Y = Move(p.Y, 'Y'); p.Z = Move(p.Z, 'Z'); p.E = Move(p.E, 'E');
                        break;
                    case "G92": p.X = N('X') ?? p.X; p.Y = N('Y') ?? p.Y; p.Z = N('Z') ?? p.Z; p.E = N('E') ?? p.E; break;
                    case "M105": case "M254": c.Send(Beat(p)); break; // report the status now
                }
        }

        // "APPPrint:{json}" from PrintSendData: checks, then queues the slicing / download lines.
        static string Print(Printer p, string json)
        {
            if (p == null) return "APPPrint:5";
            Dictionary<string, JsonElement> d;
            try { d = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json); } catch (Exception) { return "APPPrint:9"; }
            string S(string k, string def) => d.TryGetValue(k, out var e) && e.ValueKind == JsonValueKind.String && e.GetString() != "" ? e.GetString() : def;
            double D(string k, double def) => double.TryParse(S(k, ""), NumberStyles.Float, Inv, out double x) ? x : def;
            string id = S("id", "");
            if (id == "") return "APPPrint:3";
            lock (p)
            {
                if (p.State != 0 || p.Preparing) return "APPPrint:8";
                string quality = S("quality", "");
                double lh = quality == "1" ? 0.1 : quality == "2" ? 0.2 : quality == "3" ? 0.3 : D("layer_height", 0.2), zMax = 20;
                if (lh <= 0) return "APPPrint:9";
                int fill = (int)D("fill_density", 20), speed = (int)D("print_speed", 50);
                p.Layers = Math.Max(1, (int)Math.Round(zMax / lh));
                p.BytesPerLayer = 2048 + fill * 40;
                p.TotalBytes = p.Layers * p.BytesPerLayer;
                string[] sup = { "None", "Touching Buildplate", "Everywhere" }, adh = { "None", "Brim", "Raft" };
                string Pick(string[] names, string k, string def) => int.TryParse(S(k, ""), out int i) && i >= 0 && i < names.Length ? names[i] : def;
                var slice = new Dictionary<string, string>
                {
                    ["id"] = id, ["filename"] = id + ".gcode", ["imageUrl"] = FileHost + "print_" + p.Sn + ".png",
                    ["printTotalTime"] = (p.Layers * 30).ToString(Inv), ["printTotalSize"] = p.TotalBytes.ToString(Inv), ["printMode"] = "1",
                    ["zMax"] = zMax.ToString("0.00", Inv), ["layerHeight"] = lh.ToString(Inv), ["fillDensity"] = fill.ToString(Inv),
                    ["printSpeed"] = speed.ToString(Inv), ["support"] = Pick(sup, "support", "None"), ["platformAdhesion"] = Pick(adh, "platform_adhesion", "None"),
                    ["solidLayerCount"] = S("solid_layer_count", "4"), ["wallCount"] = S("wall_count", "2"), ["retractionEnable"] = S("retraction_enable", "1"),
                    ["retractionSpeed"] = S("retraction_speed", "40"), ["retractionAmount"] = S("retraction_amount", "4.5"), ["supportAngle"] = S("support_angle", "60"),
                    ["supporSurface"] = S("suppor_surface", "15"), ["supportFillRate"] = S("support_fill_rate", "15"), ["supportXyDistance"] = S("support_xy_distance", "0.7"),
                    ["supportZDistance"] = S("support_z_distance", "0.15"), ["travelSpeed"] = S("travel_speed", "150"), ["bottomLayerSpeed"] = S("bottom_layer_speed", "20"),
                };
                p.PrintId = id; p.Preparing = true; p.Layer = 0; p.LayerProgress = 0; p.Bytes = 0; p.Time = 0;
                foreach (var s in new[] { "0.25", "0.5", "0.75", "1" }) p.Pending.Enqueue("APPPrint:1," + s);
                p.Pending.Enqueue("SliceParams:" + JsonSerializer.Serialize(slice));
                p.Pending.Enqueue("APPPrint:0");
                if (p.GoodsVersion != "0") // newer printers report their download of the file
                {
                    p.Pending.Enqueue("wifiPrintStart:" + p.TotalBytes);
                    for (int i = 1; i <= 4; i++) p.Pending.Enqueue("downloading:" + p.TotalBytes * i / 4);
                    p.Pending.Enqueue("downloaded:");
                    p.Pending.Enqueue("ReadyToPrint:1");
                }
                lock (active) active.Add(p);
                return "APPPrint:1,0";
            }
        }

        static string Beat(Printer p)
        {
            lock (p)
                return "BEAT:" + string.Join("|", p.Target, p.Current, p.State, p.Flow, p.Layer, p.Speed, p.Bytes, p.Time, p.Offset.ToString("0.00", Inv), p.FanFloor, p.FanPrint)
                    + (p.GoodsVersion == "0" ? "" : "|" + (p.Target > 0 ? 1 : 0)); // older printers send 11 fields
        }

        // One step of every simulated printer, then a status line to each connection on a printer.
        static void Tick()
        {
            Printer[] ps; Conn[] cs;
            lock (active) ps = active.ToArray();
            lock (conns) cs = conns.ToArray();
            foreach (var p in ps)
            {
                string line = null;
                lock (p)
                {
                    if (p.Pending.Count > 0) line = p.Pending.Dequeue();
                    else if (p.Preparing)
                    {
                        p.Preparing = false; p.State = 1;
                        if (p.Target == 0) p.Target = 210;
                        if (p.Current < p.Target - 5) line = "IsHeating:";
                    }
                    int goal = p.Target > 0 ? p.Target : 25;
                    p.Current += Math.Sign(goal - p.Current) * Math.Min(Math.Abs(goal - p.Current), 15);
                    if (p.State == 1 && p.Current >= p.Target - 5)
                    {
                        p.Time += 30;
                        p.LayerProgress = Math.Min(p.Layers, p.LayerProgress + p.Speed / 100.0);
                        p.Layer = (int)p.LayerProgress;
                        p.Bytes = p.Layer >= p.Layers ? p.TotalBytes : p.Layer * p.BytesPerLayer;
                        if (p.Layer >= p.Layers) { p.State = 0; p.Target = 0; } // done: heater off
                    }
                }
                if (line != null) foreach (var c in cs) if (c.Verified && c.Sn == p.Sn) c.Send(line);
            }
            foreach (var c in cs)
            {
                if (!c.Verified || c.Sn == null) continue;
                var p = PrinterTable.Get(c.Sn);
                if (p != null && p.BoundUid == c.Uid) { c.Send(Beat(p)); continue; }
                c.Send("3DBindEsc:" + c.Sn); // unbound elsewhere
                c.Sn = null;
            }
        }
    }
}
