// Stand-in of the print service's web API (NOT the real service): accounts and profiles on
// www.printhub.example (User_account): codes, register, login, password reset and change,
// profile, avatar, QR code, countries, city from GPS, feedback (also on www.appsite.example).
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace StubServer
{
    static partial class Endpoints
    {
        static bool IsMobile(string s) => Regex.IsMatch(s, @"^\d{5,15}$");
        static bool IsEmail(string s) => Regex.IsMatch(s, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        static bool GoodPassword(string s) => s.Length >= 6 && s.Length <= 20;
        static string Key(string phoneOrEmail) => phoneOrEmail.Trim().ToLowerInvariant();
        static string PrinterCount(User u) => Str(PrinterTable.BoundTo(u.Uid).Count());

        /// <summary>The account named by a return_code that app/codeValidate gave for it (used once).</summary>
        static bool TakeReturnCode(string returnCode, string account)
        {
            if (!S.Validated.TryGetValue(returnCode, out var k) || k != Key(account)) return false;
            S.Validated.Remove(returnCode);
            return true;
        }

        static User NewUser(string mobile, string prefix, string email, string password, string realname)
        {
            var u = new User { Uid = S.NewId(), Mobile = mobile, Prefix = prefix, Email = email, Password = password,
                Realname = realname != "" ? realname : mobile != null ? mobile.Substring(0, Math.Min(3, mobile.Length)) + "****" : email.Split('@')[0],
                Levelname = "Novice" };
            S.D.Users.Add(u);
            return u;
        }

        static IResult Session(Req r, User u, params object[] kv) =>
            Ok(r, new object[] { "uid", u.Uid, "PHPSESSID", S.NewSession(u), "realname", u.Realname }.Concat(kv).ToArray());

        static object UserData(User u)
        {
            var printer = PrinterTable.BoundTo(u.Uid).FirstOrDefault();
            return O("uid", u.Uid, "username", u.Mobile ?? u.Email, "realname", u.Realname, "level", u.Level, "levelname", u.Levelname,
                "money", u.Money, "integral", u.Integral, "consume", u.Consume, "is_admin", u.IsAdmin, "image", S.HeadUrl(u),
                "print_count", PrinterCount(u), "print_name", printer == null ? "" : printer.Brand + " " + printer.Model,
                "area", (u.Province + " " + u.City).Trim(), "province", u.Province, "city", u.City, "sex", u.Sex,
                "mobile", u.Mobile ?? "", "email", u.Email ?? "", "info", u.Info);
        }

        static bool IsImage(byte[] data) { try { return StbImageSharp.ImageInfo.FromStream(new System.IO.MemoryStream(data)) != null; } catch (Exception) { return false; } }

        static string StoreHead(User u, byte[] image)
        {
            return u.Head = S.Put("head_" + u.Uid + "_" + S.NewId() + ".png", image, "image/png");
        }

        public static void MapAccount(WebApplication app)
        {
            On(app, PrintHub, "app/code", r =>
            {
                if (!IsMobile(r["mobile"])) return Err(r, "bad_mobile");
                string code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                S.Codes[Key(r["mobile"])] = S.Sent[Key(r["mobile"])] = code;
                var c = S.D.Countries.FirstOrDefault(x => x.Id == r["mobile_prefix_id"]);
                Console.WriteLine($"[SMS to +{c?.MobilePrefix ?? "86"} {r["mobile"]}] PrintHub verification code: {code}");
                return Ok(r, "msg", S.M("code_sent", r.Lang));
            });
            On(app, PrintHub, "app/emailCode", r =>
            {
                if (!IsEmail(r["email"])) return Err(r, "bad_email");
                string code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
                S.Codes[Key(r["email"])] = S.Sent[Key(r["email"])] = code;
                Console.WriteLine($"[e-mail to {r["email"]}] PrintHub verification code: {code}");
                return Ok(r, "msg", S.M("code_sent", r.Lang));
            });
            On(app, PrintHub, "app/codeValidate", r =>
            {
                string k = Key(r["mobile"] != "" ? r["mobile"] : r["email"]);
                if (k == "" || r["code"] == "" || !S.Codes.TryGetValue(k, out var code) || code != r["code"].Trim()) return Err(r, "bad_code");
                S.Codes.Remove(k);
                string returnCode = Convert.ToHexString(RandomNumberGenerator.GetBytes(8)).ToLowerInvariant();
                S.Validated[returnCode] = k;
                return Ok(r, "return_code", returnCode);
            });
            // errorCode 0: free to register; 1: registered (a reset may go on); 2: not a phone number or e-mail.
            On(app, PrintHub, "app/isRegister", r =>
            {
                string name = r["username"].Trim();
                if (!IsMobile(name) && !IsEmail(name)) return J(O("errorCode", 2, "msg", S.M(name.Contains('@') ? "bad_email" : "bad_mobile", r.Lang)));
                return S.Account(name) != null ? Err(r, "registered") : J(O("errorCode", 0, "msg", S.M("not_registered", r.Lang)));
            });
            On(app, PrintHub, "app/mobileRegister", r =>
            {
                string mobile = r["mobile"].Trim();
                if (!IsMobile(mobile)) return Err(r, "bad_mobile");
                if (S.Account(mobile) != null) return Err(r, "registered");
                if (!GoodPassword(r["password"])) return Err(r, "bad_password");
                if (!TakeReturnCode(r["return_code"], mobile)) return Err(r, "bad_return_code");
                return Session(r, NewUser(mobile, r["mobile_prefix_id"] != "" ? r["mobile_prefix_id"] : "1", null, r["password"], r["realname"].Trim()));
            });
            On(app, PrintHub, "app/emailRegister", r =>
            {
                string email = r["email"].Trim();
                if (!IsEmail(email)) return Err(r, "bad_email");
                if (S.Account(email) != null) return Err(r, "registered");
                if (!GoodPassword(r["password"])) return Err(r, "bad_password");
                if (!TakeReturnCode(r["return_code"], email)) return Err(r, "bad_return_code");
                return Session(r, NewUser(null, null, email, r["password"], r["realname"].Trim()));
            });
            // Register.cs: signed with MD5(key + password + time), upper-case hex, no code.
            On(app, PrintHub, "app/register", r =>
            {
                string mobile = r["mobile"].Trim(), email = r["email"].Trim(), name = mobile != "" ? mobile : email;
                string sign = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(S.D.Md5Key + r["password"] + r["time"])));
                if (!string.Equals(sign, r["sign"], StringComparison.OrdinalIgnoreCase)) return Err(r, "bad_sign");
                if (mobile != "" ? !IsMobile(mobile) : !IsEmail(email)) return Err(r, mobile != "" ? "bad_mobile" : "bad_email");
                if (S.Account(name) != null) return Err(r, "registered");
                if (!GoodPassword(r["password"])) return Err(r, "bad_password");
                return Session(r, NewUser(mobile != "" ? mobile : null, r["mobile_prefix_id"] != "" ? r["mobile_prefix_id"] : "1",
                    email != "" ? email : null, r["password"], r["realname"].Trim()));
            });
            On(app, PrintHub, "app/restpwd", r =>
            {
                var u = S.Account(r["username"].Trim());
                if (u == null) return Err(r, "not_registered");
                if (!GoodPassword(r["password"])) return Err(r, "bad_password");
                if (!TakeReturnCode(r["return_code"], r["username"])) return Err(r, "bad_return_code");
                u.Password = r["password"];
                return Session(r, u);
            });
            On(app, PrintHub, "app/login", r =>
            {
                var u = S.Account(r["username"].Trim());
                if (u == null || u.Password != r["password"] || (u.Mobile == r["username"].Trim() && r["mobile_prefix_id"] != "" && r["mobile_prefix_id"] != u.Prefix))
                    return Err(r, "bad_login");
                return Ok(r, "PHPSESSID", S.NewSession(u), "uid", u.Uid, "realname", u.Realname, "image", S.HeadUrl(u),
                    "is_admin", u.IsAdmin, "print_count", PrinterCount(u));
            });
            On(app, PrintHub, "app/password", r =>
            {
                var u = r.User;
                if (u == null) return Err(r, "not_login");
                if (u.Password != r["password_old"]) return Err(r, "old_password");
                if (r["password_new"] != r["password_confirm"]) return Err(r, "mismatch");
                if (!GoodPassword(r["password_new"])) return Err(r, "bad_password");
                u.Password = r["password_new"];
                return Ok(r);
            });
            // On failure the callers read msg inside data, so it is given there too.
            On(app, PrintHub, "app/userInfo", r =>
            {
                var u = r["uid"] != "" ? S.UserById(r["uid"]) : r.User;
                return u == null ? Err(r, "no_user", "data", O("msg", S.M("no_user", r.Lang))) : Ok(r, "data", UserData(u));
            });
            On(app, PrintHub, "app/setUser", r =>
            {
                var u = r.User;
                if (u == null) return Err(r, "not_login");
                bool photo = r.Files.TryGetValue("uploadedfile", out var img) && img.Length > 0;
                if (photo && !IsImage(img)) return Err(r, "bad_image");
                if (photo) StoreHead(u, img);
                if (r["realname"].Trim() != "") u.Realname = r["realname"].Trim();
                if (r["sex"] == "1" || r["sex"] == "2") u.Sex = r["sex"] == "1" ? "0" : "1";
                if (r.F.ContainsKey("province")) u.Province = r["province"].Trim();
                if (r.F.ContainsKey("city")) u.City = r["city"].Trim();
                return Ok(r, "PHPSESSID", r.C.Request.Cookies["PHPSESSID"], "uid", u.Uid, "realname", u.Realname, "image", S.HeadUrl(u));
            });
            On(app, PrintHub, "app/setSex", r =>
            {
                var u = r.User;
                if (u == null) return Err(r, "not_login");
                if (r["sex"] != "0" && r["sex"] != "1") return Err(r, "bad_value");
                u.Sex = r["sex"];
                return Ok(r);
            });
            On(app, PrintHub, "app/setInfo", r =>
            {
                var u = r.User;
                if (u == null) return Err(r, "not_login");
                if (r["info"].Length > 200) return Err(r, "bad_value");
                u.Info = r["info"];
                return Ok(r);
            });
            On(app, PrintHub, "app/setRealname", r =>
            {
                var u = r.User;
                if (u == null) return Err(r, "not_login");
                if (r["realname"].Trim() == "" || r["realname"].Length > 30) return Err(r, "bad_value");
                u.Realname = r["realname"].Trim();
                return Ok(r);
            });
            On(app, PrintHub, "app/setHead", r =>
            {
                var u = r.User;
                if (u == null) return Err(r, "not_login");
                if (!r.Files.TryGetValue("uploadedfile", out var img) || img.Length == 0) return Err(r, "no_file");
                if (!IsImage(img)) return Err(r, "bad_image");
                return Ok(r, "image", StoreHead(u, img));
            });
            On(app, PrintHub, "app/userCode", r =>
            {
                var u = r["uid"] != "" ? S.UserById(r["uid"]) : r.User;
                if (u == null) return Err(r, "no_user");
                string qr = S.Put("qr_" + u.Uid + ".png", Store.Qr("http://www.printhub.example/user?uid=" + u.Uid), "image/png");
                return Ok(r, "image", qr, "headImage", S.HeadUrl(u));
            });
            // A bare JSON array, read by GetCountryList.
            On(app, PrintHub, "app/countryMobile", r =>
                J(S.D.Countries.Select(c => O("id", c.Id, "country", c.Name, "mobile_prefix", c.MobilePrefix)).ToList()));
            On(app, PrintHub, "app/locatCity", r =>
            {
                var inv = CultureInfo.InvariantCulture;
                if (!double.TryParse(r["lat"], NumberStyles.Float, inv, out double lat) || !double.TryParse(r["long"], NumberStyles.Float, inv, out double lon)
                    || Math.Abs(lat) > 90 || Math.Abs(lon) > 180)
                    return Err(r, "bad_location");
                double Rad(double d) => d * Math.PI / 180;
                double Dist(City c) => Math.Acos(Math.Clamp(Math.Sin(Rad(lat)) * Math.Sin(Rad(c.Lat)) +
                    Math.Cos(Rad(lat)) * Math.Cos(Rad(c.Lat)) * Math.Cos(Rad(lon - c.Lon)), -1, 1));
                var city = S.D.Cities.OrderBy(Dist).First();
                return Ok(r, "city", city.Name, "province", city.Province);
            });
            On(app, PrintHub + "," + AppSite, "app/bug", r =>
            {
                if (r["content"].Trim() == "") return Err(r, "empty_content");
                string report = $"time={Now()}\nhost={r.C.Request.Host}\nuser={r.User?.Uid}\n" + string.Join("\n", r.F.Select(f => f.Key + "=" + f.Value));
                S.Bugs.Add(report);
                Console.WriteLine("[feedback] " + report.Replace("\n", " | "));
                return Ok(r, "msg", S.M("thanks", r.Lang));
            });
        }
    }
}
