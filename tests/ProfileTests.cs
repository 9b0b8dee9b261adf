/*
 * Drives the profile, settings, feedback, cache and browser screens end to end. Each test calls
 * Start or Scene.Build, builds only the panels and widgets one component needs, and fires UI
 * messages such as OnClick or OnDragEnd. It then pumps the engine loop with Wait until the screen
 * stack or the server state settles. State is shared through static fields on InitApp,
 * AndroidBack, LanralorPublic and Localization, so a test sets them before a panel is shown,
 * because showing it starts its request, and restores the ones later tests read. Server state is
 * checked directly through Post and Profile, and stored pictures are fetched with Image to compare
 * their sizes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StubServer;
using UnityEngine;
using Xunit;

/// B1-B8: my page and profile, edits and avatar, QR code and other users, GPS city, language,
/// feedback and error log, image cache, help and browser pages.
public class ProfileTests : AppTest
{
    /// <summary>
    /// Creates a child named name under panel, adds component T to it and returns the GameObject. A
    /// test can then place the widget in a component's array and still read it by index.
    /// </summary>
    static GameObject W<T>(GameObject panel, string name = "w") where T : Component => Scene.Add<T>(Scene.Make(name, panel)).gameObject;
    /// <summary>
    /// Every panel is made with the third argument false, and the tests only show it later through
    /// SetActive or AndroidBack.nextScene. Showing it is what makes the panel's components load.
    /// </summary>
    static GameObject Panel(string name) => Scene.Make(name, null, false);
    static string Text(GameObject g) => g.GetComponent<UILabel>().text;
    static UIInput In(GameObject g) => g.GetComponent<UIInput>();
    static Texture Tex(GameObject g) => g.GetComponent<UITexture>().mainTexture;
    /// <summary>
    /// Fails the test when EngineLoop.RunUntil gives up before done is true, so a request that
    /// never answers cannot hang the run.
    /// </summary>
    static void Wait(Func<bool> done) => Assert.True(EngineLoop.RunUntil(done, 20));
    /// <summary>
    /// The screen currently on top: AndroidBack.nextScene pushes a panel onto AndroidBack.Stack and
    /// AndroidBack.BackScene removes it again.
    /// </summary>
    static GameObject Top => AndroidBack.Stack.Last();
    /// <summary>
    /// The tip panel; the message it shows is read from InitApp.LogReTipLabel.
    /// </summary>
    static GameObject Tip => InitApp.static_GameOb[1];

    /// One request to the web stand-in with the session cookie (what the server now holds).
    static Dictionary<string, object> Post(string url, params string[] kv)
    {
        // kv holds field names and values in turn, so an odd count would index past the end.
        WWWForm form = new WWWForm();
        for (int i = 0; i < kv.Length; i += 2) form.AddField(kv[i], kv[i + 1]);
        // The form's own headers are kept and the cookie is added to them, so the server sees the
        // same session as the app.
        var headers = form.headers;
        headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID;
        WWW www = new WWW(url, form.data, headers);
        Wait(() => www.isDone);
        // Returns null when the body is not a JSON object, because of the as cast.
        return MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
    }

    /// <summary>
    /// Reads the data object that app/userInfo returns for InitApp.User_ID, so it shows what the
    /// server stored after an edit, not what a label displays.
    /// </summary>
    static Dictionary<string, object> Profile() => (Dictionary<string, object>)Post(InitApp.User_account + "app/userInfo", "uid", InitApp.User_ID)["data"];

    /// Starts the app and signs in a new account of this name (app/register), so the seed users stay as they are.
    static InitApp Start(string realname)
    {
        Servers.Start();
        InitApp app = Scene.Build("2.0.0");
        // A random eight-digit suffix after 139 gives an eleven-digit mobile number, so every run
        // registers a fresh account, while the timestamp string stays fixed.
        string mobile = "139" + System.Random.Shared.Next(10000000, 99999999), time = "1700000000";
        // The sign is the MD5 of MD5_Key, the password and the time, joined in that order, written
        // as uppercase hex by Convert.ToHexString.
        string sign = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes(InitApp.MD5_Key + "secret1" + time)));
        var d = Post(InitApp.Model_account + "app/register", "mobile", mobile, "password", "secret1", "time", time, "sign", sign, "realname", realname);
        // The returned session ID and uid become the app's current user, so every later request
        // and panel acts as this account.
        InitApp.User_PHPSESSID = (string)d["PHPSESSID"];
        InitApp.User_ID = (string)d["uid"];
        InitApp.User_realname = realname;
        // These statics survive between tests, so they are cleared, and B1's check on
        // InitApp.infostr only sees text loaded in that test.
        InitApp.infostr = "";
        InitApp.Perinfobool = false;
        return app;
    }

    static GetPersonInformation MinePanel()
    {
        GameObject mine = Panel("Main_Mine_Panel");
        var gp = mine.AddComponent<GetPersonInformation>();
        // Eight entries: one texture, six labels and an inactive Admin child; B1 reads the labels
        // at positions 1 to 6 and the Admin object at position 7.
        gp.GO = new[] { W<UITexture>(mine), W<UILabel>(mine), W<UILabel>(mine), W<UILabel>(mine), W<UILabel>(mine), W<UILabel>(mine), W<UILabel>(mine), Scene.Make("Admin", mine, false) };
        return gp;
    }

    static GetPersonInformation PerInfoPanel()
    {
        GameObject info = Panel("velvanor_PerInfo_Panel");
        var gp = info.AddComponent<GetPersonInformation>();
        GameObject sex = W<UILabel>(info, "Sex_Label");
        // The sex label carries a UILocalize component that is turned off, and the tests expect
        // plain words such as Male or Female in it.
        sex.AddComponent<UILocalize>().enabled = false;
        // Seven entries: one texture and six labels, with the sex label at position 3.
        gp.GO = new[] { W<UITexture>(info), W<UILabel>(info), W<UILabel>(info), sex, W<UILabel>(info), W<UILabel>(info), W<UILabel>(info) };
        return gp;
    }

    [Fact]
    public void B1_MyPageAndDetailedProfileShowTheUser()
    {
        Start("Erin");
        // The session stays with the new account while User_ID points at seed user 1, so the panel
        // loads a profile with known values.
        InitApp.User_ID = "1";
        var mine = MinePanel();
        mine.gameObject.SetActive(true);
        // Waits for the last label and the avatar texture, which arrive after the text fields.
        Wait(() => Text(mine.GO[6]) != "" && Tex(mine.GO[0]) != null);
        Assert.Equal(new[] { "Alice", "3", "Expert", "860", "120.00", "1" }, mine.GO.Skip(1).Take(6).Select(Text));
        // For this user the Admin entry is made visible.
        Assert.True(mine.GO[7].activeSelf);
        var info = PerInfoPanel();
        info.gameObject.SetActive(true);
        Wait(() => Text(info.GO[6]) != "" && Text(info.GO[3]) != "");
        // The signature label holds a shortened form ending in "...", while the full text is kept
        // in InitApp.infostr, as the next assertion shows.
        Assert.Equal(new[] { "Alice", "13800000001", "Female", "Guangdong Shenzhen", "I love...", "alice@example.com" }, info.GO.Skip(1).Select(Text));
        Assert.Equal("I love printing owls.", InitApp.infostr);
    }

    [Fact]
    public void B1_NonAdminHidesTheAdminEntryAndAnUnknownUserGetsTheServersMessage()
    {
        Start("Finn");
        var mine = MinePanel();
        // The Admin entry is switched on first, so the assertion below proves the panel hides it
        // for an ordinary account.
        mine.GO[7].SetActive(true);
        mine.gameObject.SetActive(true);
        Wait(() => Text(mine.GO[1]) == "Finn");
        Assert.False(mine.GO[7].activeSelf);
        // An unknown uid makes the server answer with an error message, which lands in the tip,
        // while the name label stays empty.
        InitApp.User_ID = "999";
        var info = PerInfoPanel();
        info.gameObject.SetActive(true);
        Wait(() => Tip.activeSelf);
        Assert.Equal("No such user", InitApp.LogReTipLabel);
        Assert.Equal("", Text(info.GO[1]));
    }

    [Fact]
    public void B2_NicknameSignatureAndSexAreSavedAndShownOnTheProfile()
    {
        Start("Gus");
        var info = PerInfoPanel();
        AndroidBack.nextScene(info.gameObject);
        // A newly registered account is shown with the sex Male, which B2 later changes.
        Wait(() => Text(info.GO[1]) == "Gus" && Text(info.GO[3]) == "Male");
        foreach (var (button, value) in new[] { ("Nickname_Back_Button", "Gustav"), ("Personality_Back_Button", "Loves printing") })
        {
            // Each edit screen's panel name comes from its button name: Nickname_Back_Button gives
            // Nickname_Panel, and Personality_Back_Button gives Personality_Panel.
            GameObject panel = Panel(button.Replace("Back_Button", "Panel")), back = Scene.Make(button, panel), input = W<UIInput>(panel);
            back.AddComponent<PersonalityBack>().GO = new[] { input };
            AndroidBack.nextScene(panel);
            In(input).value = value;
            // Clicking the back button saves the typed value. While the request runs,
            // InitApp.static_GameOb[0] is on top, and once it finishes the edit panel closes and
            // the profile is shown again.
            back.SendMessage("OnClick");
            Assert.Same(InitApp.static_GameOb[0], Top);
            Wait(() => Top == info.gameObject);
            Assert.False(panel.activeSelf);
        }
        GameObject sexPanel = Panel("sjs_SetSex_Panel");
        GameObject male = W<UIToggle>(sexPanel, "Toggle_male"), female = W<UIToggle>(sexPanel, "Toggle_female");
        male.AddComponent<SetSex>(); female.AddComponent<SetSex>();
        // Both toggles and the panel get SetSex, and only the panel's copy is given the two
        // toggles.
        sexPanel.AddComponent<SetSex>().GO = new[] { male, female };
        AndroidBack.nextScene(sexPanel);
        // The male toggle starts checked, matching the account's current sex.
        Assert.True(male.GetComponent<UIToggle>().value);
        female.SendMessage("OnClick");
        Wait(() => Top == info.gameObject);
        // One more frame is needed before the profile label shows the new sex.
        EngineLoop.Frame();
        Assert.Equal("Female", Text(info.GO[3]));
        var p = Profile();
        // The server now holds the nickname and the full signature, and the sex field reads "1"
        // after Female was picked.
        Assert.Equal(new object[] { "Gustav", "Loves printing", "1" }, new[] { p["realname"], p["info"], p["sex"] });
        info.gameObject.SetActive(false);
        info.gameObject.SetActive(true);
        Assert.Equal(new[] { "Gustav", "Loves ..." }, new[] { Text(info.GO[1]), Text(info.GO[5]) });
    }

    [Fact]
    public void B2_ProfileWithPhotoAndAvatarUploadAreStoredAndShown()
    {
        InitApp app = Start("Hana");
        // The province is taken from InitApp.province rather than from a widget, and the server
        // stores it next to the city label's text.
        InitApp.province = "Zhejiang";
        GameObject panel = Panel("sjs_PerData_Panel"), saved = Panel("Saved_Panel");
        GameObject save = Scene.Make("Set_personal_information_Button", panel);
        var si = save.AddComponent<SetInformation>();
        // Six entries: the name input, two toggles, the city label, the photo texture and the
        // panel shown after saving.
        si.GO = new[] { W<UIInput>(panel), W<UIToggle>(panel), W<UIToggle>(panel), W<UILabel>(panel), W<UITexture>(panel), saved };
        AndroidBack.nextScene(panel);
        In(si.GO[0]).value = "Hana Li";
        si.GO[2].GetComponent<UIToggle>().value = true;
        si.GO[3].GetComponent<UILabel>().text = "Hangzhou";
        // The photo's width of 6 is checked again on the stored image, which proves the picture
        // itself was uploaded.
        si.GO[4].GetComponent<UITexture>().mainTexture = new Texture2D(6, 4);
        save.SendMessage("OnClick");
        Wait(() => Top == saved);
        var p = Profile();
        Assert.Equal(new object[] { "Hana Li", "Zhejiang", "Hangzhou", "1" }, new[] { p["realname"], p["province"], p["city"], p["sex"] });
        Assert.Equal(6, Image((string)p["image"]).width);

        // Avatar: pick a picture (the phone writes it and calls messgae), then the upload panel sends it.
        GameObject picker = Panel("sjs_Picker_Panel"), head = Scene.Make("Head_portrait_Button", panel);
        head.AddComponent<GoTO>().GO = new[] { picker };
        // Removes the saved panel from the stack before the head button opens the picker.
        AndroidBack.BackScene();
        head.SendMessage("OnClick");
        Directory.CreateDirectory(DataPath + "/ImagePrint");
        // The picked picture is written where the app looks for it, and then messgae is sent with
        // the file name, as the phone does after a pick.
        File.WriteAllBytes(DataPath + "/ImagePrint/imagePrint.png", new Texture2D(5, 3).EncodeToPNG());
        app.gameObject.SendMessage("messgae", "imagePrint.png");
        // InitApp.static_GameOb[25] comes on top, and InitApp.static_GameOb[36] receives the
        // loaded picture.
        Assert.Same(InitApp.static_GameOb[25], Top);
        Wait(() => Tex(InitApp.static_GameOb[36]) != null);
        GameObject upload = Panel("Tip_Image_bg_Sprite");
        var iu = upload.AddComponent<Imageupload>();
        iu.Go = new[] { upload, W<UILabel>(upload), W<UITexture>(upload) };
        AndroidBack.nextScene(upload);
        // The status reads Uploading... as soon as the panel is shown, and on success the panel
        // closes itself.
        Assert.Equal("Uploading...", Text(iu.Go[1]));
        Wait(() => !upload.activeSelf);
        string url = (string)Profile()["image"];
        // The stored image is 5 pixels wide, the picked picture, which replaces the 6-pixel photo
        // saved above.
        Assert.Equal(("Upload successful", 5), (Text(iu.Go[1]), Image(url).width));
        // With the file at InitApp.printPicPath gone, a second upload fails: the panel stays on
        // top and the server keeps the previous image URL.
        File.Delete(InitApp.printPicPath);
        AndroidBack.nextScene(upload);
        Wait(() => Text(iu.Go[1]) == "Upload failed");
        Assert.Equal((upload, url), (Top, (string)Profile()["image"]));

        // The next log-in stores the new image URL, which the head picture then shows.
        PlayerPrefs.SetString("UserImageUrl", url);
        GameObject shown = W<UITexture>(Panel("Mine"), "Head_protrait_Texture");
        shown.AddComponent<LoadTX>();
        shown.transform.parent.gameObject.SetActive(true);
        Wait(() => Tex(shown) != null);
        Assert.Equal(new[] { 5, 3 }, new[] { Tex(shown).width, Tex(shown).height });
    }

    [Fact]
    public void B2_RefusedEditsShowTheServersMessageAndAFailedUploadStaysOpen()
    {
        Start("Ivan");
        GameObject panel = Panel("sjs_Nickname_Panel"), back = Scene.Make("Nickname_Back_Button", panel);
        GameObject name = W<UIInput>(panel);
        back.AddComponent<PersonalityBack>().GO = new[] { name };
        AndroidBack.nextScene(panel);
        // The nickname input is filled in with the current name when the panel opens.
        Assert.Equal("Ivan", In(name).value);
        // A name of only spaces is refused by the server, and its message appears in the tip. The
        // local name and the edit panel are left unchanged.
        In(name).value = "  ";
        back.SendMessage("OnClick");
        Wait(() => Top == Tip);
        Assert.Equal("Invalid value", InitApp.LogReTipLabel);
        Assert.True(InitApp.User_realname == "Ivan" && panel.activeSelf);

        // With a session the server does not know, saving is refused with a message asking the
        // user to log in.
        InitApp.User_PHPSESSID = "expired";
        GameObject save = Scene.Make("Set_personal_information_Button", panel);
        var si = save.AddComponent<SetInformation>();
        // The panel shown after saving is null, since this save is expected to fail.
        si.GO = new[] { W<UIInput>(panel), W<UIToggle>(panel), W<UIToggle>(panel), W<UILabel>(panel), W<UITexture>(panel), null };
        si.GO[4].GetComponent<UITexture>().mainTexture = new Texture2D(2, 2);
        save.SendMessage("OnClick");
        Wait(() => InitApp.LogReTipLabel == "Please log in first");
        Assert.Same(Tip, Top);

        string account = InitApp.User_account;
        // The upload goes to a host that does not answer. The finally block restores the account
        // URL, which later tests rely on.
        InitApp.User_account = "http://www.unknown.example/";
        try
        {
            // Points InitApp.printPicPath at a fresh picture so this upload has a file to send.
            InitApp.printPicPath = DataPath + "/head.png";
            File.WriteAllBytes(InitApp.printPicPath, new Texture2D(3, 3).EncodeToPNG());
            GameObject upload = Panel("Tip_Image_bg_Sprite");
            var iu = upload.AddComponent<Imageupload>();
            iu.Go = new[] { upload, W<UILabel>(upload), W<UITexture>(upload) };
            AndroidBack.nextScene(upload);
            Wait(() => Text(iu.Go[1]) == "Upload failed");
            Assert.Same(upload, Top);
        }
        finally { InitApp.User_account = account; }
    }

    [Fact]
    public void B3_MyQrCodeAndOtherUsersProfiles()
    {
        Start("Jade");
        GameObject qr = Panel("sjs_MyQR_Panel");
        var lq = qr.AddComponent<loadQR>();
        // A name label and two textures; the second texture receives the QR code.
        lq.GO = new[] { W<UILabel>(qr), W<UITexture>(qr), W<UITexture>(qr) };
        AndroidBack.nextScene(qr);
        Wait(() => Tex(lq.GO[1]) != null && Tex(lq.GO[2]) != null);
        Assert.Equal("Jade", Text(lq.GO[0]));
        var code = (Texture2D)Tex(lq.GO[2]);
        // Only the red channel of each pixel is used as Gray8 luminance, which is enough to read a
        // black-and-white code.
        var grey = new ZXing.RGBLuminanceSource(code.GetPixels32().Select(c => c.r).ToArray(), code.width, code.height, ZXing.RGBLuminanceSource.BitmapFormat.Gray8);
        // The decoded text must be the user page URL ending with the current uid.
        Assert.Equal("http://www.printhub.example/user?uid=" + InitApp.User_ID, new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(grey))).Text);

        GameObject other = Panel("cjh_UserInfo_Panel");
        var ui = other.AddComponent<UserInfo>();
        // One avatar texture followed by eight labels.
        ui.GO = new[] { W<UITexture>(other) }.Concat(Enumerable.Range(0, 8).Select(i => W<UILabel>(other))).ToArray();
        // The expected label texts are joined with "|", so an empty label shows as two bars side
        // by side; user 3 has no signature and no last field.
        foreach (var (uid, shown) in new[] { ("3", "carol@example.com|Carol|1|Novice|Hong Kong Hong Kong||40|"), ("1", "13800000001|Alice|3|Expert|Guangdong Shenzhen|I love printing owls.|860|PrintHub PH-100") })
        {
            InitApp.Other_UId = uid;
            AndroidBack.nextScene(other);
            // Waits until the first label matches the first expected field and the avatar has
            // loaded.
            Wait(() => Text(ui.GO[1]) == shown.Split('|')[0] && Tex(ui.GO[0]) != null);
            Assert.Equal(shown, string.Join("|", ui.GO.Skip(1).Select(Text)));
            // Going back takes the panel off the stack, so the next nextScene opens it again and
            // loads the other uid.
            AndroidBack.BackScene();
        }
        InitApp.User_ID = "999";
        qr.SetActive(false);
        // The label is cleared and the panel hidden, so reopening it requests the unknown uid
        // again.
        lq.GO[0].GetComponent<UILabel>().text = "";
        AndroidBack.nextScene(qr);
        Wait(() => Top == Tip);
        Assert.Equal("No such user", InitApp.LogReTipLabel);
    }

    [Fact]
    public void B4_GpsFindsTheNearestCityAndAsksForLocationWhenItIsOff()
    {
        Start("Kai");
        GameObject city = Panel("sjs_City_Panel");
        var gg = city.AddComponent<GetGPS>();
        gg.GO = new[] { W<UILabel>(city), W<UILabel>(city) };
        AndroidBack.nextScene(city);
        // With location off, ninety frames pass with the city panel still on top, and no address
        // is looked up.
        EngineLoop.RunFrames(30);
        Assert.Same(city, Top); // location off: no address is looked up
        GameObject panel = Panel("sjs_Location_Panel"), manual = Panel("sjs_SelectCity_Panel");
        GameObject fg = Scene.Make("Foreground", panel);
        var gps = fg.AddComponent<GPS>();
        // An address label, the manual city panel, a scroll bar and a status label, in that order.
        gps.GO = new[] { W<UILabel>(panel), manual, W<UIScrollBar>(panel), W<UILabel>(panel) };
        AndroidBack.nextScene(panel);
        Assert.Same(Tip, Top); // opened with the bar on, it starts the lookup
        fg.SendMessage("OnDragEnd");
        Assert.Same(Tip, Top);
        Assert.Equal("Please turn on location services", InitApp.LogReTipLabel);
        AndroidBack.BackScene();

        // With a location set, the lookup runs while InitApp.static_GameOb[0] is on top. It fills
        // the address label with the province and city joined by a space, and it sets
        // InitApp.province and InitApp.city.
        Input.SetLocation(31.2f, 121.5f);
        fg.SendMessage("OnDragEnd");
        Assert.Same(InitApp.static_GameOb[0], Top);
        Wait(() => Top == panel);
        Assert.Equal(("Shanghai Shanghai", "Shanghai", "Shanghai"), (Text(gps.GO[0]), InitApp.province, InitApp.city));
        Assert.StartsWith("N:31.2 E:121.5 Time:", Text(gps.GO[3]));
        // With the bar at 0, ending a drag opens the manual city selection instead of looking up
        // the location.
        gps.GO[2].GetComponent<UIScrollBar>().value = 0;
        fg.SendMessage("OnDragEnd");
        Assert.Same(manual, Top);

        Input.SetLocation(22.3f, 114.2f);
        AndroidBack.nextScene(city);
        // After ninety frames the city panel's status label shows the coordinates, and running
        // more frames lets it finish the city lookup.
        EngineLoop.RunFrames(3 * 30);
        Assert.Equal("Status: N:22.3 E:114.2", Text(gg.GO[1]));
        EngineLoop.RunFrames(100 * 30);
        Wait(() => InitApp.city == "Hong Kong" && Top == city);
        Assert.Equal("Hong Kong", InitApp.province);
    }

    [Fact]
    public void B5_ChosenLanguageIsUsedAtOnceAndRestoredOnTheNextStart()
    {
        try
        {
            // No account is needed here, so the app is only built.
            Scene.Build("2.0.0");
            GameObject set = Panel("sjs_Set_Panel");
            set.AddComponent<SelectLanguage>().GO = new[] { W<UILabel>(set) };
            AndroidBack.nextScene(set);
            GameObject select = Panel("cjh_SelectLanguage_Panel"), grid = W<UIGrid>(select, "Grid");
            GameObject toggle = Scene.Make("Lan_Toggle");
            toggle.AddComponent<UIToggle>().group = 1;
            toggle.AddComponent<SetData>();
            // The template's children are Background, Checkmark and Label in that order, which is
            // why the check below reads the label as child 2.
            Scene.Make("Background", toggle); Scene.Make("Checkmark", toggle); W<UILabel>(toggle, "Label");
            // Showing the selection panel fills the grid with one copy of the toggle per language,
            // and the current language, English, is checked.
            select.AddComponent<SelectLanguage>().GO = new[] { grid, toggle };
            AndroidBack.nextScene(select);
            EngineLoop.Frame();
            Assert.Equal(new[] { "English", "简体中文", "繁體中文" }, Enumerable.Range(0, 3).Select(i => Text(grid.transform.GetChild(i).GetChild(2).gameObject)));
            Assert.True(grid.transform.GetChild(0).GetComponent<UIToggle>().value);
            // Each case gives the grid index, the language name, its flag and the error message
            // translated into that language.
            foreach (var (i, language, flag, text) in new[] { (2, "繁體中文", "tw", "請求出錯，請檢查網路"), (1, "简体中文", "cn", "请求出错，请检查网络") })
            {
                AndroidBack.nextScene(select);
                grid.transform.GetChild(i).gameObject.SendMessage("OnClick");
                Assert.Same(set, Top);
                Assert.Equal((language, flag, text), (Localization.language, LanralorPublic.languageFlag, Localization.Get("Request_an_error_return")));
                // Choosing grid index i puts InitApp.static_Font[i - 1] into the font at
                // InitApp.static_GameOb[33], so index 2 uses font 1 and index 1 uses font 0.
                Assert.Same(InitApp.static_Font[i - 1], InitApp.static_GameOb[33].GetComponent<UIFont>().dynamicFont);
                set.SetActive(false);
                // Showing the settings panel again makes its label show the chosen language.
                set.SetActive(true);
                Assert.Equal(language, Text(set.GetComponent<SelectLanguage>().GO[0]));
            }
            EngineLoop.Reset();
            Localization.language = "English";
            // Clearing the platform and building again is treated as a new start. The last choice,
            // simplified Chinese, is restored, and the platform is set to android.
            InitApp.platform = null; // a new process
            Scene.Build("2.0.0");
            Assert.Equal(("简体中文", "cn", "简体中文", "android"), (Localization.language, LanralorPublic.languageFlag, LanralorPublic.SysLanguage, InitApp.platform));
        }
        finally { Localization.language = LanralorPublic.SysLanguage = "English"; LanralorPublic.languageFlag = "us"; }
    }

    [Fact]
    public void B6_FeedbackIsSentAndAnEmptyOneIsRefused()
    {
        Start("Lena");
        GameObject panel = Panel("sjs_SubmitBug_Panel"), notice = Panel("garvevik_Tip_timer_Panel");
        GameObject submit = Scene.Make("Submit_Bug_Button", panel);
        var sb = submit.AddComponent<SubmitBug>();
        // The content input, the contact input, the version label and the notice panel.
        sb.GO = new[] { W<UIInput>(panel), W<UIInput>(panel), W<UILabel>(panel), notice };
        sb.GO[2].GetComponent<UILabel>().text = "2.0.0";
        // The settings panel is pushed first, so closing the feedback panel returns to it.
        AndroidBack.nextScene(Panel("sjs_Set_Panel"));
        foreach (var (content, contact, reply) in new[] { ("", "lena@example.com", "Please enter the content"), ("Nozzle clogs", "lena@example.com", "Thank you for your feedback"), ("Bed is cold", "", "Thank you for your feedback") })
        {
            AndroidBack.nextScene(panel);
            notice.SetActive(false);
            In(sb.GO[0]).value = content;
            In(sb.GO[1]).value = contact;
            // The count taken before the click is the index of the report this click adds.
            int before = StubHost.Bugs.Count;
            submit.SendMessage("OnClick");
            Wait(() => notice.activeSelf);
            Assert.Equal(reply, LanralorPublic.prompt_string);
            // The feedback panel closes only when the report is accepted, and the contact field is
            // cleared only then.
            Assert.Equal(content == "", panel.activeSelf);
            Assert.Equal(content == "" ? contact : "", In(sb.GO[1]).value);
            // The report holds content, contact, from_type and app_version, one per line, with the
            // version taken from the label.
            if (content != "") Assert.Contains("content=" + content + "\ncontact=" + contact + "\nfrom_type=android\napp_version=2.0.0", StubHost.Bugs[before]);
        }
        InitApp.User_account = "http://www.unknown.example/";
        AndroidBack.nextScene(panel);
        notice.SetActive(false);
        In(sb.GO[0]).value = "Fan is loud";
        submit.SendMessage("OnClick");
        Wait(() => notice.activeSelf);
        // When the host cannot be reached, the prompt holds the untranslated key, the panel stays
        // open and the typed content is kept.
        Assert.Equal(("Request_an_error_return", true, "Fan is loud"), (LanralorPublic.prompt_string, panel.activeSelf, In(sb.GO[0]).value));
    }

    [Fact]
    public void B6_TheErrorLogIsUploadedAndThenDeleted()
    {
        Start("Milo");
        GameObject prompt = Lanralor.static_GO[0];
        GameObject panel = Panel("sjs_Set_Panel"), button = Scene.Make("Set_SubmitLog_Button", panel);
        GameObject size = W<UILabel>(button, "Size_Label");
        string log = LanralorChan.LanralorLog.LogPath;
        panel.AddComponent<SubmitLog>().logSizeLabel = size;
        AndroidBack.nextScene(panel);
        // Before any error is logged there is no log file: the size label is empty and a click
        // sends nothing.
        Assert.Equal("", Text(size));
        int before = StubHost.Bugs.Count;
        button.SendMessage("OnClick");
        EngineLoop.RunFrames(10);
        Assert.Equal(before, StubHost.Bugs.Count);

        // Asking for an image that does not exist makes the downloader log the failure, which
        // creates the log file.
        AsyncImageDownload.Instance.SetAsyncImage("http://www.printhub.example/files/missing.jpg", null);
        Wait(() => File.Exists(log));
        // Passing the panel puts its name in front of the message in the uploaded report.
        LanralorChan.LanralorLog.LogError("Socket closed", panel);
        panel.SetActive(false);
        panel.SetActive(true);
        // Showing the panel again recomputes the size label in K with one decimal.
        Assert.Equal("0.1 K", Text(size));
        EngineLoop.Frame();
        string app = LanralorPublic.App_account;
        // With the app account unreachable, the upload fails and the log file is kept.
        LanralorPublic.App_account = "http://www.unknown.example";
        button.SendMessage("OnClick");
        Wait(() => prompt.activeSelf);
        Assert.Equal(("Request_an_error_return", true), (LanralorPublic.prompt_string, File.Exists(log)));
        LanralorPublic.App_account = app;
        prompt.SetActive(false);
        button.SendMessage("OnClick");
        Wait(() => prompt.activeSelf);
        Assert.Equal("Thank you for your feedback", LanralorPublic.prompt_string);
        Assert.False(File.Exists(log));
        string report = StubHost.Bugs.Last();
        // The report's content holds both logged errors, the missing image and the panel message.
        // It also carries the uid, and it ends with type=2.
        Assert.Matches("content=.*missing.jpg 404 Not Found,.*sjs_Set_Panel: Socket closed\n", report);
        Assert.Contains("\nuid=" + InitApp.User_ID + "\n", report);
        Assert.EndsWith("type=2", report);
        // Logging 520 K of text makes the label read 520.0 K. Without any click, the prompt then
        // appears and the file is removed.
        LanralorChan.LanralorLog.LogError(new string('x', 520 * 1024));
        prompt.SetActive(false);
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal("520.0 K", Text(size));
        Wait(() => prompt.activeSelf && !File.Exists(log));
        // 1536 bytes divided by 1024 is 1.5, so the label reads 1.5 K.
        File.WriteAllBytes(log, new byte[1536]);
        panel.SetActive(false);
        panel.SetActive(true);
        Assert.Equal("1.5 K", Text(size));
    }

    [Fact]
    public void B7_ShownImagesAreCachedAndClearingTheCacheShowsWhatIsLeft()
    {
        Start("Nora");
        string ad = "http://www.printhub.example/files/ad1_640x300.png", font = "http://www.printhub.example/files/font1_120x40.png";
        GameObject card = W<UITexture>(Scene.Make("Ads", null), "ModelLibrary_adItem"), item = Scene.Make("FontItem");
        // setAdData takes the link, the image URL and the title, and loads the image into the
        // card's texture.
        card.AddComponent<SetData>().setAdData("http://www.ads.example/page/1", ad, "New PH-200 printer");
        W<UITexture>(item);
        item.AddComponent<LoadData>().setFontList(new Dictionary<string, object> { ["id"] = "1", ["image"] = font });
        Wait(() => Tex(card) != null && Tex(item.transform.GetChild(0).gameObject) != null);
        // The font item's texture widget takes the image's width of 120.
        Assert.Equal(120, item.GetComponentInChildren<UITexture>().width);
        // Each shown URL leaves one file in the cache directory.
        Assert.Equal(2, Directory.GetFiles(AsyncImageDownload.path).Length);
        // Overwriting the ad's cache file with a 7-by-7 picture and loading again shows width 7,
        // so the cached file is used instead of a new download.
        File.WriteAllBytes(AsyncImageDownload.CacheFile(ad), new Texture2D(7, 7).EncodeToPNG());
        card.GetComponent<SetData>().setAdData("http://www.ads.example/page/1", ad, "New PH-200 printer");
        Wait(() => Tex(card).width == 7);

        GameObject set = Panel("sjs_Set_Panel"), clear = Scene.Make("Set_ImageCache_Button", set);
        GameObject label = W<UILabel>(set);
        clear.AddComponent<Clear_Image_Cache>().GO = new[] { label };
        AndroidBack.nextScene(set);
        double size = Directory.GetFiles(AsyncImageDownload.path).Sum(f => new FileInfo(f).Length);
        // The label shows the total byte count of the cache files followed by " B".
        Assert.Equal(size + " B", Text(label));
        clear.SendMessage("OnClick");
        // Clearing empties the directory and sets the label to "0 B" at once.
        Assert.Equal("0 B", Text(label));
        Assert.Empty(Directory.GetFiles(AsyncImageDownload.path));
    }

    [Fact]
    public void B8_HelpAndAdPagesOpenInTheInAppBrowser()
    {
        Start("Otto");
        InitApp.platform = "android";
        InitApp.Help_SN = "PH3D0001";
        GameObject main = Panel("cjh_Main_Panel"), help = Panel("sjs_Help_Panel");
        AndroidBack.nextScene(main);
        help.AddComponent<Jump_U>().GO = W<UniWebDemo>(help, "WebView");
        GameObject helpButton = Scene.Make("Main_help_Button", main);
        helpButton.AddComponent<GoTO>().GO = new[] { help };
        helpButton.SendMessage("OnClick");
        // The help URL carries the app version, the country us, the platform android and
        // InitApp.Help_SN as query fields.
        Assert.Equal(("http://www.help-portal.example/service/mobileMain?type=app&&app_version=2.0.0&&country=us&&from_type=android&&sn=PH3D0001", true),
            (UniWebDemo.currentUrl, UniWebDemo.isOpen));
        WWW page = new WWW(UniWebDemo.currentUrl);
        // The page served for that URL echoes the serial number back.
        Wait(() => page.text.Contains("sn: PH3D0001"));
        AndroidBack.BackScene();
        Assert.False(UniWebDemo.isOpen);

        // The browser panel is InitApp.static_GameOb[29]. It is renamed and given a web view and a
        // title label for the ad clicks below.
        GameObject browser = InitApp.static_GameOb[29];
        browser.name = "sjs_Browser_Panel";
        var jump = browser.AddComponent<Jump_U>();
        jump.GO = W<UniWebDemo>(browser, "WebView");
        jump.Title = W<UILabel>(browser, "Title");
        GameObject ads = Scene.Make("Ads", main);
        foreach (var (url, title) in new[] { ("http://www.ads.example/page/2", "Model contest"), ("http://www.ads.example/page/3", "Filament sale") })
        {
            GameObject card = W<UITexture>(ads, "ModelLibrary_adItem");
            card.AddComponent<SetData>().setAdData(url, "http://www.printhub.example/files/ad_640x300.png", title);
            // Clicking an ad card opens the browser with the card's link and title.
            card.SendMessage("OnClick");
            Assert.Same(browser, Top);
            Assert.Equal((url, true, title), (UniWebDemo.currentUrl, UniWebDemo.isOpen, Text(jump.Title)));
            AndroidBack.BackScene();
        }
        GameObject banner = Scene.Make("ModelClassify_Ad_Texture", main);
        banner.AddComponent<ButtonOnclick>();
        // With an empty URL, the banner click leaves the browser closed.
        InitApp.ModelClassifyAdUrl = "";
        banner.SendMessage("OnClick");
        Assert.False(browser.activeSelf);
        InitApp.ModelClassifyAdUrl = "http://www.ads.example/page/4";
        InitApp.ModelClassifyAdTitle = "Featured categories";
        banner.SendMessage("OnClick");
        Assert.Equal(("http://www.ads.example/page/4", "Featured categories"), (UniWebDemo.currentUrl, Text(jump.Title)));
        AndroidBack.BackScene();

        GameObject rate = Scene.Make("Evaluation_Button", main);
        rate.AddComponent<GoTO>();
        // The evaluation button opens no URL on android. On ios it opens exactly one store page.
        rate.SendMessage("OnClick");
        Assert.Empty(Application.OpenedUrls);
        InitApp.platform = "ios";
        rate.SendMessage("OnClick");
        Assert.StartsWith("https://itunes.apple.com/", Assert.Single(Application.OpenedUrls));
        InitApp.platform = "android";
        // Resets the statics this test changed, since later tests read them.
        InitApp.Help_SN = InitApp.ModelClassifyAdUrl = "";
    }

    /// <summary>
    /// Downloads url and returns its texture, so tests can compare stored pictures by size.
    /// </summary>
    static Texture2D Image(string url)
    {
        WWW www = new WWW(url);
        Wait(() => www.isDone);
        return www.texture;
    }
}
