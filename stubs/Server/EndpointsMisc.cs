// Stand-in of the print service's web API (NOT the real service): printers on www.appsite.example
// (App_account; the table is shared with the connection server stand-in, which binds on connect),
// the update check, the help portal and ad pages, and the files (images, STL, fonts).
using System;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace StubServer
{
    static partial class Endpoints
    {
        static object PrinterData(Printer p) => O("sn", p.Sn, "name", p.Brand + " " + p.Model, "brand", p.Brand, "version", p.Model,
            "color", p.Color, "make_time", p.MakeTime, "pic", p.Pic, "logo_image", p.LogoImage, "goods_version", p.GoodsVersion,
            "has_camera", p.HasCamera ? "1" : "0", "is_connect", p.Connected ? "1" : "0", "last_conn_time", p.LastConnTime ?? "");

        static int[] Version(string v) =>
            System.Text.RegularExpressions.Regex.Matches(v ?? "", @"\d+").Select(m => int.TryParse(m.Value, out int n) ? n : 0).ToArray();

        static IResult Html(string title, string body) => Results.Content("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" +
            WebUtility.HtmlEncode(title) + "</title></head><body><h1>" + WebUtility.HtmlEncode(title) + "</h1>" + body + "</body></html>", "text/html; charset=utf-8");

        public static void MapOthers(WebApplication app)
        {
            // The user's printers: the session's user, else the uid field.
            foreach (var path in new[] { "app/bindSnByUser", "cn/app/bindSnByUser" })
                On(app, AppSite, path, r =>
                {
                    string uid = r.User?.Uid ?? (r["uid"] != "" ? r["uid"] : null);
                    if (uid == null) return Err(r, "not_login");
                    return Ok(r, "list", PrinterTable.BoundTo(uid).OrderBy(p => p.Sn).Select(PrinterData).ToList());
                });
            // A serial's details; with a session, one bound to someone else is refused.
            On(app, AppSite, "app/checkSnByUser", r =>
            {
                var p = PrinterTable.Get(r["sn"].Trim());
                if (p == null) return Err(r, "no_printer");
                var u = r.User;
                if (u != null && p.BoundUid != null && p.BoundUid != u.Uid) return Err(r, "printer_bound");
                return Ok(r, "sn", p.Sn, "brand", p.Brand, "goods", p.Model, "make_time", p.MakeTime, "color_name", p.Color,
                    "goods_version", p.GoodsVersion, "pic", p.Pic, "has_camera", p.HasCamera ? "1" : "0");
            });
            // downloadUrl is empty unless app_version is older than the latest version.
            On(app, Update, "app/androidUpdate", r =>
            {
                int[] have = Version(r["app_version"]), latest = Version(S.D.LatestVersion);
                int cmp = 0;
                for (int i = 0; cmp == 0 && i < Math.Max(have.Length, latest.Length); i++)
                    cmp = (i < have.Length ? have[i] : 0).CompareTo(i < latest.Length ? latest[i] : 0);
                bool older = have.Length > 0 && cmp < 0;
                return Ok(r, "version", S.D.LatestVersion, "downloadUrl", older ? S.D.ApkUrl : "");
            });
            On(app, Help, "service/mobileMain", r => Html("PrintHub help",
                "<p>Help for the app" + string.Concat(r.F.Select(f => ", " + WebUtility.HtmlEncode(f.Key + ": " + f.Value))) + "</p>"));
            On(app, Ads, "page/{id}", r =>
            {
                var ad = S.D.Ads.Values.SelectMany(a => a).FirstOrDefault(a => a.Url.EndsWith("/page/" + r.C.Request.RouteValues["id"]));
                return ad == null ? Results.NotFound() : Html(ad.Name, "<img src=\"" + WebUtility.HtmlEncode(ad.Image) + "\">");
            });
            On(app, PrintHub, "files/{name}", r =>
            {
                var f = S.GetFile((string)r.C.Request.RouteValues["name"]);
                return f == null ? Results.NotFound() : Results.Bytes(f.Value.Data, f.Value.Type);
            });
        }
    }
}
