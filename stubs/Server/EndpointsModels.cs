// Stand-in of the print service's web API (NOT the real service): the model library on
// www.printhub.example (Model_account): categories, ads, model lists (paging, sort, search, test
// state), detail, likes, albums, my uploads / models / prints, print records, photo -> relief STL,
// model upload, STL state (also on www.modelprint.example) and the font / seal resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace StubServer
{
    static partial class Endpoints
    {
        static string Img(Model m, string size) => m.Image ?? Store.Files + "m" + m.Id + "_" + size + ".png";
        static string Img(Part p, string size, Model m) => m.Image ?? Store.Files + "a" + p.Id + "_" + size + ".png";
        static string Name(string uid) => S.UserById(uid)?.Realname ?? "";
        static string Kb(int bytes) => (bytes / 1024.0).ToString("0.00", CultureInfo.InvariantCulture) + "KB";
        static IEnumerable<Model> Visible => S.D.Models.Where(m => m.Parts.Any(p => p.State == "1"));
        static User Owner(Req r) => r["user_id"] != "" ? S.UserById(r["user_id"]) : r.User;

        static object Attachment(Model m, Part p) => O("id", p.Id, "name", p.Name, "stl", S.StlUrl(p), "image_60_60", Img(p, "60x60", m),
            "image_48_48", Img(p, "48x48", m), "image_640_380", Img(p, "640x380", m), "print_count", Str(p.Prints),
            "is_for_app", p.State, "size", Kb(S.StlSize(p)), "params", O("support", p.Support));

        static Dictionary<string, object> Product(Model m) => O("id", m.Id, "name", m.Name, "uid", m.Uid, "user_id", m.Uid,
            "username", Name(m.Uid), "type_id", m.Type, "price", m.Price, "image_185_185", Img(m, "185x185"), "image_110_110", Img(m, "110x110"),
            "print_count", Str(m.Parts.Sum(p => p.Prints)), "like_count", Str(m.Likes.Count), "comment_count", Str(m.Comments.Count),
            "attachmentsize", Kb(m.Parts.Sum(S.StlSize)), "create_time", m.Time, "is_for_app", m.Parts[0].State,
            "attachment", m.Parts.Select(p => Attachment(m, p)).ToList());

        /// <summary>One page of a list: page {page, page_size, page_count (at least 1), total} and the items under key.</summary>
        static IResult Page<T>(Req r, IEnumerable<T> items, Func<T, object> item, string key = "product")
        {
            var all = items.ToList();
            int size = Math.Max(1, r.Int("page_size", 10)), page = Math.Max(1, r.Int("page", 1));
            return Ok(r, "page", O("page", page, "page_size", size, "page_count", Math.Max(1, (all.Count + size - 1) / size), "total", all.Count),
                key, all.Skip((page - 1) * size).Take(size).Select(item).ToList());
        }

        static object AlbumData(Album a) => O("id", a.Id, "name", a.Name, "count", Str(a.Models.Count));
        static object AdData(Ad a) => O("name", a.Name, "url", a.Url, "image", a.Image);

        /// <summary>A new model of the session user made by the app (state 0: waiting for review).</summary>
        static IResult NewModel(Req r, User u, string name, string type, byte[] stl, byte[] image, double[] size)
        {
            var m = new Model { Id = S.NewId(), Name = name, Uid = u.Uid, Type = type, Time = Now(), Source = "modeling" };
            var p = new Part { Id = S.NewId(), Name = name, State = "0", Size = size };
            m.Parts.Add(p);
            if (image != null) m.Image = S.Put("img_" + m.Id + ".png", image, "image/png");
            S.Put("a" + p.Id + ".stl", stl, "model/stl");
            S.D.Models.Add(m);
            return Ok(r, "data", O("errorCode", 0, "msg", S.M("ok", r.Lang), "product_id", m.Id, "stlid", p.Id, "stlurl", S.StlUrl(p),
                "imageurl", Img(m, "640x380"), "text", name));
        }

        static IResult DataErr(Req r, string key) => Err(r, key, "data", O("errorCode", 1, "msg", S.M(key, r.Lang)));

        public static void MapModels(WebApplication app)
        {
            On(app, PrintHub, "app/productType", r => Ok(r, "data", S.D.Categories.Select(c => O("id", c.Id, "name", c.Name,
                "is_recommend", c.IsRecommend, "image_389_236", Store.Files + "t" + c.Id + "_389x236.png", "image_194_236", Store.Files + "t" + c.Id + "_194x236.png",
                "child", c.Child.Select(x => O("id", x.Id, "name", x.Name, "image_134_168", Store.Files + "t" + x.Id + "_134x168.png")).ToList())).ToList()));
            On(app, PrintHub, "app/ad", r => Ok(r, "data", S.D.Ads["ad"].Select(AdData).ToList()));
            On(app, PrintHub, "app/ad2", r => Ok(r, "is_hide", S.D.Ads["ad2"].Count == 0 ? 1 : 0, "data", S.D.Ads["ad2"].Select(AdData).ToList()));
            On(app, Ads, "app/ad3", r => Ok(r, "data", S.D.Ads["ad3"].Select(AdData).ToList()));

            // order_type 1 hot, 2 liked, 3 new, 4 recommended; type_id (a category takes its children's
            // models); s: search; is_test_app=1 lists by test state is_for_app (0 untested, 1 passed, 2 failed).
            On(app, PrintHub, "app/models", r =>
            {
                var q = r["is_test_app"] == "1" ? S.D.Models.Where(m => m.Parts.Any(p => p.State == (r["is_for_app"] != "" ? r["is_for_app"] : "0"))) : Visible;
                if (r["type_id"] != "")
                {
                    var cat = S.D.Categories.FirstOrDefault(c => c.Id == r["type_id"]);
                    var ids = cat != null ? cat.Child.Select(c => c.Id).Append(cat.Id).ToHashSet() : new HashSet<string> { r["type_id"] };
                    q = q.Where(m => ids.Contains(m.Type));
                }
                string s = r["s"].Trim();
                if (s != "") q = q.Where(m => m.Name.Contains(s, StringComparison.OrdinalIgnoreCase) || Name(m.Uid).Contains(s, StringComparison.OrdinalIgnoreCase));
                q = r["order_type"] switch
                {
                    "1" => q.OrderByDescending(m => m.Parts.Sum(p => p.Prints)),
                    "2" => q.OrderByDescending(m => m.Likes.Count),
                    "4" => q.Where(m => m.Rec).OrderByDescending(m => m.Time),
                    _ => q.OrderByDescending(m => m.Time),
                };
                return Page(r, q, Product);
            });
            On(app, PrintHub, "app/view", r =>
            {
                var m = S.ModelById(r["id"]);
                if (m == null) return Err(r, "no_model");
                var u = r.User;
                var me = u == null ? new List<Album>() : S.D.Albums.Where(a => a.Uid == u.Uid).ToList();
                var owner = S.UserById(m.Uid);
                var data = Product(m);
                data["user_image_32_32"] = owner == null ? "" : S.HeadUrl(owner);
                data["user_level"] = owner?.Level ?? "";
                data["user_integral"] = owner?.Integral ?? "";
                data["is_like"] = u != null && m.Likes.Contains(u.Uid);
                data["is_collect"] = me.Any(a => a.Models.Contains(m.Id));
                return Ok(r, "data", data, "attachments", data["attachment"],
                    "comments", m.Comments.Select(c => O("user_id", c.Uid, "username", Name(c.Uid), "content", c.Content, "create_time", c.Time,
                        "userimage", S.UserById(c.Uid) is User cu ? S.HeadUrl(cu) : "")).ToList(),
                    "userlikes", m.Likes.Select(l => O("user_id", l, "username", Name(l))).ToList(),
                    "myalbums", me.Select(AlbumData).ToList());
            });
            On(app, PrintHub, "app/Like", r =>
            {
                var u = r.User;
                var m = S.ModelById(r["product_id"]);
                if (u == null) return Err(r, "not_login");
                if (m == null) return Err(r, "no_model");
                bool liked = m.Likes.Remove(u.Uid);
                if (!liked) m.Likes.Add(u.Uid);
                return Ok(r, "msg", S.M(liked ? "unliked" : "liked", r.Lang), "like_count", Str(m.Likes.Count));
            });
            // Puts the model into the album, or takes it out if it is there already.
            On(app, PrintHub, "app/collect", r =>
            {
                var u = r.User;
                var m = S.ModelById(r["product_id"]);
                var a = S.D.Albums.FirstOrDefault(x => x.Id == r["album_id"]);
                if (u == null) return Err(r, "not_login");
                if (m == null) return Err(r, "no_model");
                if (a == null || a.Uid != u.Uid) return Err(r, "no_album");
                bool had = a.Models.Remove(m.Id);
                if (!had) a.Models.Add(m.Id);
                return Ok(r, "msg", S.M(had ? "uncollected" : "collected", r.Lang));
            });
            On(app, PrintHub, "app/albumList", r =>
            {
                var u = Owner(r);
                return u == null ? Err(r, "not_login") : Ok(r, "data", S.D.Albums.Where(a => a.Uid == u.Uid).Select(AlbumData).ToList());
            });
            On(app, PrintHub, "app/albumModels", r =>
            {
                var a = S.D.Albums.FirstOrDefault(x => x.Id == r["id"]);
                return a == null ? Err(r, "no_album") : Page(r, a.Models.Select(S.ModelById).Where(m => m != null), Product);
            });
            On(app, PrintHub, "app/addAlbum", r =>
            {
                var u = r.User;
                string name = r["name"].Trim();
                if (u == null) return Err(r, "not_login");
                if (name == "" || name.Length > 30) return Err(r, "bad_value");
                if (S.D.Albums.Any(a => a.Uid == u.Uid && a.Name == name)) return Err(r, "album_exists");
                var album = new Album { Id = S.NewId(), Uid = u.Uid, Name = name };
                S.D.Albums.Add(album);
                return Ok(r, "msg", S.M("album_added", r.Lang), "id", album.Id);
            });
            On(app, PrintHub, "app/updateAlbum", r =>
            {
                var u = r.User;
                var a = S.D.Albums.FirstOrDefault(x => x.Id == r["id"]);
                string name = r["name"].Trim();
                if (u == null) return Err(r, "not_login");
                if (a == null || a.Uid != u.Uid) return Err(r, "no_album");
                if (name == "" || name.Length > 30) return Err(r, "bad_value");
                if (S.D.Albums.Any(x => x != a && x.Uid == u.Uid && x.Name == name)) return Err(r, "album_exists");
                a.Name = name;
                return Ok(r, "msg", S.M("album_updated", r.Lang));
            });
            On(app, PrintHub, "app/delAlbum", r =>
            {
                var u = r.User;
                var a = S.D.Albums.FirstOrDefault(x => x.Id == r["id"]);
                if (u == null) return Err(r, "not_login");
                if (a == null || a.Uid != u.Uid) return Err(r, "no_album");
                S.D.Albums.Remove(a);
                return Ok(r, "msg", S.M("album_deleted", r.Lang));
            });
            // is_upload=1: models uploaded on the site; is_modeling=1: models made in the app. Others see only passed ones.
            On(app, PrintHub, "app/myModels", r =>
            {
                var u = Owner(r);
                if (u == null) return Err(r, "not_login");
                bool mine = r.User?.Uid == u.Uid;
                var q = (mine ? S.D.Models : Visible).Where(m => m.Uid == u.Uid);
                if (r["is_upload"] == "1") q = q.Where(m => m.Source == "upload");
                if (r["is_modeling"] == "1") q = q.Where(m => m.Source == "modeling");
                return Page(r, q.OrderByDescending(m => m.Time), Product);
            });
            On(app, PrintHub, "app/printList", r =>
            {
                var u = Owner(r);
                if (u == null) return Err(r, "not_login");
                var recs = S.D.Prints.Where(p => p.Uid == u.Uid).Reverse()
                    .Select(p => (p, m: S.ModelById(p.Id), a: S.PartById(p.AttachmentId).Item2)).Where(x => x.m != null && x.a != null).ToList();
                return Page(r, recs, x => O("attachment_id", x.a.Id, "upload_type", x.m.Source == "upload" ? "1" : "2",
                    "image", Img(x.m, "640x380"), "image_60_60", Img(x.a, "60x60", x.m), "image_100_100", Img(x.m, "100x100"),
                    "uid", x.m.Uid, "user_id", x.m.Uid, "stl", S.StlUrl(x.a), "product_id", x.m.Id, "username", Name(x.m.Uid), "name", x.m.Name,
                    "like_count", Str(x.m.Likes.Count), "comment_count", Str(x.m.Comments.Count), "layer", x.p.Layer, "fill", x.p.Fill,
                    "speed", x.p.Speed, "support", x.p.Support, "substrate", x.p.Substrate, "print_time", x.p.PrintTime,
                    "print_count", Str(x.a.Prints), "create_time", x.p.Time), "data");
            });
            On(app, PrintHub, "app/print", r =>
            {
                var u = r.User;
                var m = S.ModelById(r["id"]);
                if (u == null) return Err(r, "not_login");
                if (m == null) return Err(r, "no_model");
                var p = r["attachment_id"] == "" ? m.Parts[0] : m.Parts.FirstOrDefault(x => x.Id == r["attachment_id"]);
                if (p == null) return Err(r, "no_model");
                p.Prints++;
                S.D.Prints.Add(new PrintRec { Uid = u.Uid, Id = m.Id, AttachmentId = p.Id, Layer = r["layer"], Fill = r["fill"], Speed = r["speed"],
                    Support = r["support"], Substrate = r["substrate"], PrintTime = r["print_time"], Time = Now() });
                return Ok(r, "print_count", Str(p.Prints));
            });
            // UploadSelectPar reads errorCode and the ids inside data.
            On(app, PrintHub, "app/imageToStl.html", r =>
            {
                var u = r.User;
                var inv = CultureInfo.InvariantCulture;
                if (u == null) return DataErr(r, "not_login");
                if (!r.Files.TryGetValue("filedata", out var img) || img.Length == 0) return DataErr(r, "no_file");
                float w = float.TryParse(r["width"], NumberStyles.Float, inv, out float x) ? x : 0;
                float h = float.TryParse(r["height"], NumberStyles.Float, inv, out x) ? x : 1.5f;
                float b = float.TryParse(r["baseHeight"], NumberStyles.Float, inv, out x) ? x : 1f;
                if (w < 5 || w > 500 || h <= 0 || h > 50 || b < 0 || b > 50) return DataErr(r, "bad_value");
                byte[] stl;
                try { stl = Store.Relief(img, w, h, b, r["invert"] == "1"); } catch (Exception) { return DataErr(r, "bad_image"); }
                var info = StbImageSharp.ImageInfo.FromStream(new System.IO.MemoryStream(img)).Value;
                string name = r["text"].Trim() != "" ? r["text"].Trim() : "Photo";
                return NewModel(r, u, name, "", stl, img, new double[] { w, w * info.Height / info.Width, b + h });
            });
            // For the project's LanralorPublic.uploadModelData (a printed model backed up to the server):
            // multipart with type, name, a PNG / JPEG image file and an STL file, with the session cookie.
            On(app, PrintHub, "app/uploadModel", r =>
            {
                var u = r.User;
                if (u == null) return DataErr(r, "not_login");
                byte[] image = r.Files.Values.FirstOrDefault(IsImage), stl = r.Files.Values.FirstOrDefault(f => !IsImage(f) && f.Length >= 84);
                if (stl == null) return DataErr(r, "no_file");
                string name = r["name"].Trim() != "" ? r["name"].Trim() : "Model";
                return NewModel(r, u, name, r["type"] != "" ? r["type"] : r["type_id"], stl, image, new double[] { 0, 0, 0 });
            });
            On(app, PrintHub + "," + ModelPrint, "app/stlUrl", r =>
            {
                var (m, p) = S.PartById(r["id"]);
                return p == null ? Err(r, "no_model") : Ok(r, "id", p.Id, "product_id", m.Id, "name", m.Name, "stl_name", p.Name,
                    "stl", S.StlUrl(p), "image", Img(p, "640x380", m), "is_for_app", p.State);
            });
            // An administrator sets a part's test state: type 0 untested, 1 passed, 2 failed.
            On(app, PrintHub + "," + ModelPrint, "app/canforapp", r =>
            {
                var u = r.User;
                var (m, p) = S.PartById(r["id"]);
                if (u == null) return Err(r, "not_login");
                if (u.IsAdmin != "1") return Err(r, "not_admin");
                if (p == null) return Err(r, "no_model");
                if (r["type"] != "0" && r["type"] != "1" && r["type"] != "2") return Err(r, "bad_value");
                p.State = r["type"];
                return Ok(r, "is_for_app", p.State);
            });
            // category 0: fonts (files are the machine's TrueType fonts), 1: seal shapes (STL files); each with its own last_time.
            On(app, PrintHub, "app/resourceList", r =>
            {
                bool seals = r["category"] == "1";
                var list = (seals ? S.D.Seals : S.D.Fonts).Select(x =>
                {
                    string file = Store.Files + (seals ? "seal_" + x.Id + ".stl" : "font_" + x.Id + ".ttf");
                    var d = O("id", x.Id, "name", x.Name, "type", x.Type, "image", Store.Files + (seals ? "seal_" : "font_") + x.Id + "_160x80.png",
                        "file", file, "android", file, "ios", file);
                    if (seals)
                    {
                        var f = CultureInfo.InvariantCulture;
                        d["image_flag"] = x.ImageFlag;
                        d["area"] = x.Size[0].ToString(f) + "×" + x.Size[1].ToString(f) + "mm";
                        d["height"] = x.Size[2].ToString(f) + "mm";
                    }
                    return d;
                }).ToList();
                return Ok(r, "last_time", seals ? S.D.SealsTime : S.D.FontsTime, "data", list);
            });
        }
    }
}
