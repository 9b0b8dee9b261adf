// Plain stand-in of the connection server's printer table (shared with the web API stand-in):
// the printers, who each is bound to, and the state of the one simulated printer per serial.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace StubServer
{
    public class Printer
    {
        public string Sn, BoundUid; // BoundUid: uid of the user it is bound to, or null
        public string Brand, Model, Color, MakeTime, Pic, LogoImage, GoodsVersion = "1", LastConnTime = "";
        public bool HasCamera, Online = true, Locked, Connected; // Connected: the owner's current printer (is_connect)
        // The 10 fields after "APPConnect3D:0|": shown L/W/H, nozzle, actual L/W/H, LED version, wire diameter, goods version
        public string ShowL = "120", ShowW = "120", ShowH = "120", Nozzle = "0.4", ActualL = "125", ActualW = "125", ActualH = "130", LedVer = "1.0", Wire = "1.75";
        // Simulated state: temperatures, print state (0 idle, 1 printing, 2 paused), progress, settings
        public int Target, Current = 25, State, Layer, Layers, Flow = 100, Speed = 100, FanFloor, FanPrint, Time;
        public long Bytes, TotalBytes, BytesPerLayer;
        public double LayerProgress, X, Y, Z, E;
        public bool Relative, Preparing; // Preparing: a print is being sliced / downloaded
        public float Offset;
        public string PrintId; // stl id of the current (or last) print
        public Queue<string> Pending = new Queue<string>(); // lines of the print being prepared, one per status period
    }

    public static class PrinterTable
    {
        static readonly object sync = new object();
        static Dictionary<string, Printer> table = new Dictionary<string, Printer>();

        public static void Load(string jsonPath)
        {
            var list = JsonSerializer.Deserialize<List<Printer>>(File.ReadAllText(jsonPath),
                new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true });
            lock (sync) table = list.ToDictionary(p => p.Sn, StringComparer.OrdinalIgnoreCase);
        }

        public static Printer Get(string sn)
        {
            lock (sync) return sn != null && table.TryGetValue(sn, out var p) ? p : null;
        }

        public static IEnumerable<Printer> BoundTo(string uid)
        {
            lock (sync) return table.Values.Where(p => uid != null && p.BoundUid == uid).ToList();
        }

        public static void Bind(string sn, string uid)
        {
            lock (sync) { var p = Get(sn); if (p != null) p.BoundUid = uid; }
        }

        public static void Unbind(string sn)
        {
            lock (sync) { var p = Get(sn); if (p != null) { p.BoundUid = null; p.Connected = false; } }
        }
    }
}
