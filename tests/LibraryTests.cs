/*
 * Runs the model library screens end to end. Each test builds the GameObjects a screen script
 * reads through its GO arrays, opens the screen through AndroidBack, then waits on the engine loop
 * until the rows built from server replies appear. Builders (Pre, Kids, Grid, Scroll, Card) shape
 * child trees that the scripts index by position, and the readers (At, Text, Names) walk the same
 * index paths back. Login and Post call the server directly to seed or change data between steps.
 * Pointing InitApp.Model_account at a path that fails makes later requests fail. Every test starts
 * from the constructor's new scene with no session, and Wait fails the test when its condition
 * never comes true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// Jobs C1-C9, the model library, each screen with the objects its script indexes, against the server
/// stand-in; paged lists go through part 002's RefreshData and a finger drag.
public class LibraryTests : AppTest
{
    static readonly Type RD = typeof(ModelLibrary).Assembly.GetType("RefreshData");
    const string Hub = "http://www.printhub.example/app/";
    /// <summary>
    /// A single loading row given to RefreshData. The paging tests assert it is active while a next
    /// page loads and inactive once the page arrives or fails.
    /// </summary>
    readonly GameObject loadRow;

    /// <summary>
    /// Runs before every test. It starts the servers, builds a new scene, clears the session and
    /// the viewed user's id so no test starts logged in, and sets the language flag before any
    /// screen reads it.
    /// </summary>
    public LibraryTests()
    {
        Servers.Start();
        Scene.Build("2.0.0");
        InitApp.User_PHPSESSID = InitApp.OtherUser_Id = "";
        LanralorPublic.languageFlag = "us";
        // RefreshData is built inactive and only activated after its component and objects are
        // set. Its Unity startup callbacks therefore run with the load row and static_GameOb[13]
        // already in place.
        GameObject rd = Go("RefreshData", null, false);
        Scene.AddOf<ModelLibrary>(rd, "RefreshData", new[] { loadRow = Go("loadRow", null, false), InitApp.static_GameOb[13] });
        rd.SetActive(true);
    }

    /// <summary>
    /// Every test object comes from Scene.Make. Objects made inactive stay dormant until a screen
    /// or a test activates them.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true) => Scene.Make(name, parent, active);
    static GameObject Label(string name, GameObject parent = null) { GameObject g = Go(name, parent); g.AddComponent<UILabel>(); return g; }
    /// <summary>
    /// Creates a named child and returns its new component, for objects a script reads through one
    /// component.
    /// </summary>
    static T With<T>(string name, GameObject parent = null) where T : Component => Go(name, parent).AddComponent<T>();

    /// A prefab with SetData; spec lists its children: L label, T texture, _ none, "(...)" nests.
    static GameObject Pre(string spec, bool setData = true)
    {
        GameObject g = Go("prefab");
        // Pull headers pass false, so they carry no SetData.
        if (setData) g.AddComponent<SetData>();
        int i = 0;
        // i is passed by reference, so nested calls advance the same cursor through spec.
        Kids(g, spec, ref i);
        return g;
    }

    static void Kids(GameObject p, string s, ref int i)
    {
        // Adds one sibling per comma-separated entry until a closing bracket ends the level or
        // spec runs out. For "L,T(_,L),(L)" the prefab gets child 0 with a label, child 1 with a
        // texture and two children of its own (the second labelled), and child 2 with one labelled
        // child.
        while (i < s.Length && s[i] != ')')
        {
            // N(p) is read before the child is attached, so children are named parent/0, parent/1
            // and so on, in order.
            GameObject c = Go(p.name + "/" + N(p), p);
            // Letters up to the next comma or bracket add components. '_' and any other letter add
            // nothing.
            for (; i < s.Length && ",()".IndexOf(s[i]) < 0; i++)
                if (s[i] == 'L') c.AddComponent<UILabel>(); else if (s[i] == 'T') c.AddComponent<UITexture>();
            // An opening bracket recurses for the nested children. The i++ after the call steps
            // over the ')' that stopped the inner loop.
            if (i < s.Length && s[i] == '(') { i++; Kids(c, s, ref i); i++; }
            if (i < s.Length && s[i] == ',') i++;
        }
    }

    /// In a scroll view a grid lists down from the clip's top, so the view rests at clip offset 0.
    static GameObject Grid(GameObject parent = null)
    {
        UIGrid grid = With<UIGrid>("grid", parent);
        // Only a grid inside a panel is made vertical and raised to y 475; grids anywhere else
        // keep their defaults.
        if (parent != null && parent.GetComponent<UIPanel>() != null) { grid.arrangement = UIGrid.Arrangement.Vertical; grid.transform.localPosition = new Vector3(0, 475, 0); }
        return grid.gameObject;
    }

    static GameObject Scroll(GameObject parent, float y = -40)
    {
        GameObject s = Go("scroll", parent);
        s.transform.localPosition = new Vector3(0, y, 0);
        // Every view clips 640 by 1050 from offset 0. The spring starts disabled so Drag can tell
        // when a bounce has settled.
        s.AddComponent<UIPanel>().clipRange = new Vector4(0, 0, 640, 1050);
        s.AddComponent<UIScrollView>();
        s.AddComponent<SpringPanel>().enabled = false;
        return s;
    }

    /// <summary>
    /// GO lists the objects the click handler works on, in the order that handler indexes them.
    /// </summary>
    static GameObject Button(string name, GameObject parent, params GameObject[] go) { ButtonOnclick b = With<ButtonOnclick>(name, parent); b.GO = go; return b.gameObject; }
    static GameObject Card(string spec, string button) { GameObject c = Pre(spec); Button(button, c); return c; }
    /// <summary>
    /// A header with three children and no SetData. Child 2's label shows the pull state, as C1
    /// reads "Refreshing..." from it.
    /// </summary>
    static GameObject Pull() => Pre("_,_,L", false);
    /// <summary>
    /// An inactive prompt whose reply text sits at prompt/box/text, the path Reply reads with
    /// indices 0, 0.
    /// </summary>
    static GameObject Prompt() { GameObject p = Go("prompt", null, false); Label("text", Go("box", p)); return p; }
    /// <summary>
    /// SendMessage calls OnClick on every component of the object that has it, as an NGUI tap does.
    /// </summary>
    static void Click(GameObject g) => g.SendMessage("OnClick");

    /// Taps a button that answers in the prompt and returns the prompt's text.
    static string Reply(GameObject button, GameObject prompt)
    {
        // Hidden first, so activeSelf turning true can only come from this click's answer, even if
        // an earlier reply left the prompt open.
        prompt.SetActive(false);
        Click(button);
        Wait(() => prompt.activeSelf);
        return Text(prompt, 0, 0);
    }

    /// A finger drag on the resting scroll view to clip offset y: above 50 pulls to refresh, far below pulls for more.
    static void Drag(GameObject scroll, float y)
    {
        UIScrollView sv = scroll.GetComponent<UIScrollView>();
        // Waits up to 5 for an earlier spring-back to finish, so the drag starts from the resting
        // offset that y is measured against.
        EngineLoop.RunUntil(() => !scroll.GetComponent<SpringPanel>().enabled, 5);
        sv.Press(true);
        // The delta is the current offset minus the target. From rest at 0, a target of 80 gives a
        // delta of -80, and a target of -10000 gives a delta of 10000.
        sv.Drag(new Vector2(0, sv.panel.clipOffset.y - y));
        // One frame passes with the view dragged, so the release sees the moved offset.
        EngineLoop.Frame();
        sv.Press(false);
    }

    /// <summary>
    /// Fails the test when the condition is not true before RunUntil's limit of 15. RunUntil(()
    /// =&gt; false, 0.5) elsewhere only lets time pass.
    /// </summary>
    static void Wait(Func<bool> done) => Assert.True(EngineLoop.RunUntil(done, 15));
    /// <summary>
    /// Follows child indices from g, so At(g, 0, 2) is the third child of g's first child. An index
    /// out of range throws.
    /// </summary>
    static GameObject At(GameObject g, params int[] path) { Transform t = g.transform; foreach (int i in path) t = t.GetChild(i); return t.gameObject; }
    static string Text(GameObject g, params int[] path) => At(g, path).GetComponent<UILabel>().text;
    /// <summary>
    /// Whether that entry of InitApp.static_GameOb is active. Entry 12 is the loading dialog whose
    /// failure text the tests read, and entry 5 is the model detail screen built in C6.
    /// </summary>
    static bool Open(int screen) => InitApp.static_GameOb[screen].activeSelf;
    static int N(GameObject g) => g.transform.childCount;
    /// <summary>
    /// Only active children count, so inactive templates and hidden rows are left out of Names. N,
    /// by contrast, counts every child.
    /// </summary>
    static List<GameObject> Kids(GameObject g) => Enumerable.Range(0, N(g)).Select(i => At(g, i)).Where(c => c.activeSelf).ToList();
    static string[] Names(GameObject g, params int[] path) => Kids(g).Select(c => Text(c, path)).ToArray();

    /// <summary>
    /// Sends the form with the session in the PHPSESSID cookie and blocks on the reply, which must
    /// be a JSON object. A null form sends a POST with no body, as C9's state lookup does.
    /// </summary>
    static Dictionary<string, object> Post(string url, string session, HttpContent form)
    {
        var req = new HttpRequestMessage(HttpMethod.Post, url) { Content = form };
        req.Headers.Add("Cookie", "PHPSESSID=" + session);
        return (Dictionary<string, object>)MiniJSON.Json.Deserialize(new HttpClient().SendAsync(req).Result.Content.ReadAsStringAsync().Result);
    }

    /// <summary>
    /// Logs in with an empty cookie and returns the PHPSESSID field of the reply, for use as
    /// InitApp.User_PHPSESSID or as Post's cookie.
    /// </summary>
    static string Login(string user, string password) =>
        (string)Post(Hub + "login", "", new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = user, ["password"] = password }))["PHPSESSID"];

    [Fact]
    public void C1_LibraryHomeShowsAdsCategoriesAnd21ModelsAndReloadsOnPull()
    {
        // The home screen's pieces are built inside one scroll view and handed over by position in
        // lib.GO, lib.Ad, lib.Type and lib.Model.
        GameObject panel = Go("cjh_ModelLibrary_Panel", null, false), scroll = Scroll(panel), pull = Pull();
        GameObject ads = Grid(scroll), dots = Grid(scroll), tiles = Go("tiles", scroll), rows = Grid(scroll), ad = Pre("");
        ad.AddComponent<UITexture>();
        ModelLibrary lib = panel.AddComponent<ModelLibrary>();
        lib.GO = new[] { Go("footer", scroll, false), null, tiles, null, ads, dots, null, Go("more", scroll, false), Go("pop"), scroll, pull };
        (lib.Ad, lib.Type, lib.Model) = (new[] { ads, ad, dots, With<UIToggle>("dot").gameObject }, new[] { tiles, Pre("_,T,L"), Pre("_,T,L") }, new[] { rows, Go("row"), Pre("T,L,L") });
        // Langu_Mode starts false, so flipping it later counts as a language change when the home
        // is shown again.
        InitApp.Langu_Mode = false;
        AndroidBack.nextScene(panel);
        // The first load is done when 7 rows, 5 category tiles and 3 ads are built and the loading
        // dialog has closed.
        Wait(() => N(rows) == 7 && N(tiles) == 5 && N(ads) == 3 && !Open(12));
        EngineLoop.Frame();
        // One frame after the load, the first dot toggle is on.
        Assert.True(At(dots, 0).GetComponent<UIToggle>().value);
        Assert.Equal(new[] { "Toys", "Home", "Art", "Tools", "Music" }, Names(tiles, 2)); // Music has one child
        GameObject first = At(rows, 0, 0);
        // Long names are cut and end in an ellipsis, so only the start of the first model's name
        // shows.
        Assert.Equal("Gear ...", Text(first, 1));
        Wait(() => At(first, 0).GetComponent<UITexture>().mainTexture != null);
        Drag(scroll, 80);
        Assert.Equal("Refreshing...", Text(pull, 2));
        // A destroyed row compares equal to null in Unity, so first == null shows the rows were
        // rebuilt rather than kept. refreshFlag clearing marks the end of the pull.
        Wait(() => first == null && N(rows) == 7 && N(tiles) == 5 && N(ads) == 3 && !lib.refreshFlag);
        Assert.Equal(5, scroll.transform.localPosition.y);
        first = At(rows, 0, 0);
        // Tapping a card records its model id and swaps the home for the detail screen.
        Click(first);
        Assert.True(LanralorPublic.modelId == "124" && Open(5) && !panel.activeSelf);
        AndroidBack.BackScene(); // within the hour: no reload
        EngineLoop.RunFrames(10);
        Assert.True(first != null && !Open(12));
        Click(first); // again, and the language changes meanwhile: back on the home its rows are replaced
        InitApp.Langu_Mode = true;
        AndroidBack.BackScene();
        Wait(() => first == null && N(rows) == 7 && N(ads) == 3 && !Open(12));
        // Tapping the second ad stores its link under the Jump_ key.
        Click(At(ads, 1));
        Assert.Equal("http://www.ads.example/page/2", PlayerPrefs.GetString("Jump_"));
    }

    [Fact]
    public void C2_CategoriesShowTheBannerAndTheChosenCategorysChildren()
    {
        GameObject panel = Go("garvevik_ModelClassify_Panel", null, false), left = Grid(panel), sec = Grid(panel);
        GameObject banner = Go("ModelClassify_Ad_Texture", panel), item = Pre("_,L", false);
        foreach (Type t in new[] { typeof(UITexture), typeof(ButtonOnclick) }) banner.AddComponent(t);
        foreach (Type t in new[] { typeof(UISprite), typeof(ModelClassify) }) item.AddComponent(t);
        // The item's first child starts hidden. It is the part that later shows for the chosen
        // category.
        At(item, 0).SetActive(false);
        ModelClassify mc = panel.AddComponent<ModelClassify>(), nav = left.AddComponent<ModelClassify>();
        nav.GO = mc.GO = new[] { sec, left, Go("empty", panel), Go("none"), Scroll(panel) };
        nav.secType = mc.secType = new[] { sec, Go("row"), Pre("T,L") };
        (mc.firstType, mc.ad) = (new[] { left, null, item }, new[] { banner });
        // With no ad link set, a banner tap must not open screen 29.
        InitApp.ModelClassifyAdUrl = "";
        Click(banner);
        Assert.False(Open(29));
        InitApp.ModelTypeName = "Home";
        AndroidBack.nextScene(panel);
        // The load is done when the second-level grid has two rows and the banner texture has
        // arrived. The chosen Home category's three children fill the first row.
        Wait(() => N(sec) == 2 && banner.GetComponent<UITexture>().mainTexture != null);
        Assert.Equal(new[] { "Toys", "Home", "Art", "Tools", "Education", "Music" }, Names(left, 1));
        Assert.Equal(new[] { "Kitch...", "Decor", "Stora..." }, Names(At(sec, 0), 1));

        // Tapping the third category gives the previously chosen one the input_bg sprite and shows
        // the tapped one's first child. The tapped category's two children replace the first row.
        Click(At(left, 2));
        EngineLoop.Frame();
        Assert.True(At(left, 1).GetComponent<UISprite>().spriteName == "input_bg" && At(left, 2, 0).activeSelf);
        Assert.Equal(new[] { "Sculp...", "Jewel..." }, Names(At(sec, 0), 1));
        // Tapping a child category sets ModelListId and opens screen 4.
        Click(At(sec, 0, 1));
        Assert.True(InitApp.ModelListId == "32" && Open(4));
        AndroidBack.BackScene();
        Click(banner);
        Assert.True(PlayerPrefs.GetString("Jump_") == "http://www.ads.example/page/4" && Open(29));
        // Only log entries of type Exception are collected, so other messages from the failed load
        // don't fail the test.
        var errors = new List<string>();
        Action<string, string> log = (type, text) => { if (type == "Exception") errors.Add(text); };
        Debug.Logged += log;
        InitApp.Model_account = "http://www.printhub.example/gone/"; // back on the list, a failed load: nothing is parsed
        AndroidBack.BackScene();
        Wait(() => LanralorPublic.loadbackFlag);
        Debug.Logged -= log;
        Assert.Empty(errors);
    }

    [Fact]
    public void C3_CategoryModelsInGridAndListSortedAndPulled()
    {
        // Both views start at y -135. The grid view is shown and the list view hidden until the
        // style button swaps them.
        GameObject panel = Go("garvevik_ModeList_Panel", null, false), s1 = Scroll(panel, -135), s2 = Scroll(panel, -135), g1 = Grid(s1), g2 = Grid(s2), title = Label("title");
        s2.SetActive(false);
        panel.AddComponent<ModeList>().GO = new[] { g1, Go("row"), Pre("T,L,L"), g2, Pre("T,L,(L),(L),(L),L"), title, null, s1, s2, Pull(), Pull() };
        (InitApp.ModelListId, InitApp.ModelSecTypeName) = ("10", "Toys");
        AndroidBack.nextScene(Go("classify"));
        AndroidBack.nextScene(panel);
        Wait(() => N(g1) == 3); // 8 models: the last row holds two
        // Each row holds three cards, and names are cut to five letters and an ellipsis, so
        // "Dragon" reads "Drago...".
        Assert.Equal(new[] { "Drago...", "Robot...", "Rocke..." }, Names(At(g1, 0), 1));
        LanralorPublic.prompt_string = "";
        // A drag to -20 reaches past the last row. With every model already shown, the prompt code
        // is set and screen 13 opens, its message filled a frame later.
        Drag(s1, -20);
        Assert.True(LanralorPublic.prompt_string == "Is_the_last_data" && Open(13));
        EngineLoop.Frame();
        Assert.Equal("No more data", Text(InitApp.static_GameOb[13], 1));
        GameObject first = At(g1, 0, 0);
        Drag(s1, 80);
        // The pull ends when the rows are rebuilt and the spring is sent back to the view's
        // starting y of -135.
        Wait(() => first == null && N(g1) == 3 && s1.GetComponent<SpringPanel>().target.y == -135);
        first = At(g1, 0, 0);
        Click(first);
        Assert.True(LanralorPublic.modelId == "103" && Open(5));
        AndroidBack.BackScene();
        // The New button gets the panel, both grids and both views. Afterwards the first card's
        // ItemId shows that the new order starts with 108.
        Click(Button("ModeList_New_Button", panel, panel, g1, g2, s1, s2));
        Wait(() => first == null && N(g1) == 3);
        Assert.Equal("108", At(g1, 0, 0).GetComponent<SetData>().ItemId);
        // The style button swaps to the list view. The grid view hides, the sprite becomes
        // list_view2, and all 8 models fill g2 as single rows.
        GameObject style = Button("ModeList_SwitchStyle_Sprite", panel, g1, g2, null, panel);
        style.AddComponent<UISprite>();
        Click(style);
        Wait(() => N(g2) == 8);
        Assert.True(!s1.activeSelf && style.GetComponent<UISprite>().spriteName == "list_view2");
        // In list style the name shows whole, and the other two values come from the labels nested
        // under children 3 and 4.
        Assert.Equal(new[] { "Dragon", "1", "Carol" }, new[] { Text(g2, 0, 1), Text(g2, 0, 3, 0), Text(g2, 0, 4, 0) });
        AndroidBack.BackScene(); // another category, still in list style
        (InitApp.ModelListId, InitApp.ModelSecTypeName) = ("30", "Art");
        AndroidBack.nextScene(panel);
        // The title takes the new category name and the list style stays, so g2 fills with that
        // category's 4 models.
        Wait(() => N(g2) == 4 && Text(title) == "Art");
        InitApp.Model_account = "http://www.printhub.example/gone/"; // a failed pull: the pull ends
        Drag(s2, 80);
        Wait(() => LanralorPublic.loadbackFlag && panel.GetComponent<ModeList>().refreshFlag == 0);
    }

    [Fact]
    public void C4_RecommendedModelsPageUpToTheLastAndBackToPageOne()
    {
        GameObject panel = Go("garvevik_GoodRecom_Panel", null, false), scroll = Scroll(panel), grid = Grid(scroll);
        panel.AddComponent<GoodRecom>().GO = new[] { grid, Card("L,T(_,L,L,L,_,_,_,L),(L)", "GoodRecom_ModelInfo_Button"), null, scroll, Pull() };
        AndroidBack.nextScene(panel);
        // Pages hold 10 models. Two drags far past the bottom add 10 and then the last 4, each
        // time with the load row shown until the page lands.
        Wait(() => N(grid) == 10);
        foreach (int count in new[] { 20, 24 })
        {
            Drag(scroll, -10000);
            Assert.True(loadRow.activeSelf);
            Wait(() => N(grid) == count && !loadRow.activeSelf);
        }
        LanralorPublic.prompt_string = "";
        // With all 24 shown, the next drag sets the last-data prompt code at once, with nothing
        // waited for.
        Drag(scroll, -10000);
        Assert.Equal("Is_the_last_data", LanralorPublic.prompt_string);
        Drag(scroll, 80);
        // A pull goes back to the first page of 10.
        Wait(() => N(grid) == 10);
        // Paths follow the card spec: child 0 is the first label, and children 1 and 2 of the
        // texture are the next two.
        Assert.Equal(new[] { "Bob", "Gear Set", "1" }, new[] { Text(grid, 0, 0), Text(grid, 0, 1, 1), Text(grid, 0, 1, 2) });
        InitApp.Model_account = "http://www.printhub.example/gone/"; // a failed next page: its loading row goes
        Drag(scroll, -10000);
        Wait(() => LanralorPublic.loadbackFlag && !loadRow.activeSelf);
        // Child 3 of a card is its info button, which opens the detail screen for that model.
        Click(At(grid, 0, 3));
        Assert.True(LanralorPublic.modelId == "124" && Open(5));
    }

    [Fact]
    public void C5_SearchByKeywordPagesByTensAndShowsTheEmptyResult()
    {
        GameObject panel = Go("garvevik_ModelSearch_Panel", null, false), scroll = Scroll(panel), grid = Grid(scroll), close = Go("ModelSearch_Close_Button", panel);
        UIInput input = With<UIInput>("ModelSearch_SearchInput", panel);
        // The input and the close button point at each other through SearchInput.
        input.gameObject.AddComponent<SearchInput>().GO = new[] { close };
        close.AddComponent<SearchInput>().GO = new[] { input.gameObject };
        ModelSearchPanel search = panel.AddComponent<ModelSearchPanel>();
        search.GO = new[] { grid, scroll, Pull(), input.gameObject, Card("L,T(_,L,L,L,_,L,_,L),(L)", "ModelSearch_ModelInfo_Button"), Go("noData") };
        search.searchLabel = Go("search", panel);
        AndroidBack.nextScene(panel);
        // A search with an empty input builds no rows and keeps the close button hidden.
        Click(search.searchLabel);
        EngineLoop.RunFrames(3);
        Assert.True(!close.activeSelf && N(grid) == 0);
        input.value = "t";
        input.Submit();
        // Submitting "t" fills the first 10 matches and shows the close button. One drag past the
        // bottom adds the last 3.
        Wait(() => N(grid) == 10 && close.activeSelf);
        Drag(scroll, -10000);
        Wait(() => N(grid) == 13);
        // Names here are cut after eight characters, as "Robot Bu..." shows.
        Assert.Equal("Robot Bu...", Text(grid, 12, 1, 1));

        Click(close);
        Assert.Equal("", input.value);
        input.value = "zzz"; // no model has it
        Click(search.searchLabel);
        // With no match, the NoDataItem is created and, a frame later, sits under the scroll view
        // while the grid stays empty.
        Wait(() => search.NoDataItem != null);
        EngineLoop.Frame();
        Assert.True(N(grid) == 0 && search.NoDataItem.transform.parent == scroll.transform);
        InitApp.Model_account = "http://www.printhub.example/gone/"; // a failed search: its loading dialog says so, a tap on its shadow closes it
        Click(search.searchLabel);
        Wait(() => LanralorPublic.loadbackFlag);
        EngineLoop.Frame();
        Assert.Equal("Request failed, please check the network", Text(InitApp.static_GameOb[12], 0));
        // Tapping the loading dialog's backSprite closes it.
        Click(InitApp.static_GameOb[12].GetComponent<PromptString>().backSprite);
        Assert.False(Open(12));
    }

    [Fact]
    public void C6_ModelDetailShowsPartsCommentsLikersAndLikesAndCollects()
    {
        // The detail screen is static_GameOb[5] itself. Its children and slots are built here
        // before ModelInfoSTL is added.
        GameObject panel = InitApp.static_GameOb[5], prompt = Prompt(), picker = Go("TypeSelection_Panel", null, false), home = Go("home");
        GameObject[] go = Enumerable.Range(0, 13).Select(i => Go("GO" + i, panel)).ToArray();
        // Slots 11 and 12 get panels with springs at rest, and the picture grid lives in slot 12.
        foreach (int i in new[] { 11, 12 }) { go[i].AddComponent<UIPanel>(); go[i].AddComponent<SpringPanel>().enabled = false; }
        GameObject parts = go[3] = Grid(panel), pics = go[4] = Grid(go[12]), comments = go[6] = Grid(panel), likers = go[9], liker = Pre(""), albums = Go("albums", picker);
        go[5] = Grid(panel);
        pics.AddComponent<UICenterOnChild>();
        liker.AddComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
        liker.AddComponent<BoxCollider>();
        GameObject[] user = new[] { "avatar", "name", "level", "integral", "ModelInfoSTL_Like_Toggle", "ModelInfoSTL_Collect_Toggle", "collect" }.Select(n => Go(n, panel)).ToArray();
        With<UITexture>("tex", user[0]);
        // user[1] to user[3] get labels, and user[4] to user[6] get toggles: like, collect and the
        // collected mark.
        for (int i = 1; i < 7; i++) if (i < 4) user[i].AddComponent<UILabel>(); else user[i].AddComponent<UIToggle>();
        ModelInfoSTL info = panel.AddComponent<ModelInfoSTL>();
        (info.GO, info.userInfo, info.perLike, info.serialImage) = (go, user, new[] { likers, liker }, new[] { Label("serial", Go("serialBox", panel)) });
        info.modeInfo = Enumerable.Range(0, 6).Select(i => Label("info" + i, panel)).ToArray();
        (info.modelComponent, info.comment) = (new[] { parts, Pre("L(T),L") }, new[] { comments, Pre("L(T),L,L") });
        info.pic = new[] { pics, With<UITexture>("pic").gameObject, go[5], With<UIToggle>("dot").gameObject };
        // The like toggle's handler gets the prompt, the panel and the likers grid. The collect
        // toggle's handler gets the collected mark and the album picker.
        user[4].AddComponent<ButtonOnclick>().GO = new[] { null, prompt, panel, likers };
        user[5].AddComponent<ButtonOnclick>().GO = new[] { user[6], picker };
        picker.AddComponent<AlbumInfo>().GO = new[] { albums, Pre("L") };
        GameObject sure = Button("ModelInfo_Sure_Button", picker, picker, user[5], user[6], prompt);
        string alice = InitApp.User_PHPSESSID = Login("alice@example.com", "alice123");
        panel.name = "garvevik_ModelInfo_STL_Panel";
        // Two recommended cards carry the ids 103 and 101. Tapping one sets the model the detail
        // screen loads.
        SetData[] cards = new[] { "103", "101" }.Select(id => { SetData c = With<SetData>("ModelLibrary_RecommendModel", home); c.ItemId = id; return c; }).ToArray();
        AndroidBack.nextScene(home);
        Click(cards[0].gameObject);
        // The detail has loaded when two likers and three parts are built.
        Wait(() => N(likers) == 2 && N(parts) == 3);
        EngineLoop.Frame();
        // The first five info labels and then the author's name label, in that order.
        Assert.Equal(new[] { "Dragon", "0.00", "2", "1", "153", "Carol" }, info.modeInfo.Take(5).Append(user[1]).Select(l => Text(l)));
        Assert.Equal(new[] { "Dragon1", "Dragon2", "Dragon3" }, Names(parts, 0));
        // The picture counter reads 1/3 for the first of three pictures.
        Assert.Equal("1/3", Text(info.serialImage[0]));
        Assert.Equal("The wings need supports.", Text(comments, 0, 1));
        Assert.Equal(new[] { "Alice", "Bob" }, Names(likers));
        // The logged-in user already likes and has collected this model, so both flags and the
        // collected mark start on.
        Assert.True(InitApp.modelInfoLike && InitApp.modelInfoCollect && user[6].GetComponent<UIToggle>().value);

        // Tapping like on a liked model cancels it and removes that user from the likers.
        Assert.Equal("Like cancelled", Reply(user[4], prompt));
        Wait(() => N(likers) == 1);
        Assert.False(InitApp.modelInfoLike || user[4].GetComponent<UIToggle>().value);
        Assert.Equal("Bob", Text(likers, 0));
        // The model starts collected, so the first round through the picker removes it and the
        // second adds it back. Each round opens the picker, selects its only album, 201, and
        // confirms.
        foreach (bool collected in new[] { false, true })
        {
            Click(user[5]);
            Wait(() => N(albums) == 1);
            Assert.Equal("201", InitApp.AlbumSelectId);
            Assert.Equal(collected ? "Added to the album" : "Removed from the album", Reply(sure, prompt));
            Assert.True(InitApp.modelInfoCollect == collected && user[6].GetComponent<UIToggle>().value == collected && !picker.activeSelf);
        }
        InitApp.User_PHPSESSID = "";
        Assert.Equal("Please log in first", Reply(user[4], prompt));
        Assert.False(InitApp.modelInfoLike);
        Click(Button("ModelInfo_User_Sprite", panel, null, panel));
        // Tapping the author sets the viewed user id to 3 and opens screen 10.
        Assert.True(InitApp.OtherUser_Id == "3" && Open(10));
        AndroidBack.BackScene(); // the detail again, then the list: another card shows its model
        AndroidBack.BackScene();
        Click(cards[1].gameObject);
        // The second card loads the other model into the same labels.
        Wait(() => Text(info.modeInfo[0]) == "Owl");

        var thrown = new List<string>(); // failed requests end without an exception: the like changes nothing, the detail's loading dialog says so
        Action<string, string> log = (type, text) => { if (type == "Exception") thrown.Add(text); };
        Debug.Logged += log;
        InitApp.User_PHPSESSID = alice;
        Click(user[5]); // the album picker open
        Wait(() => N(albums) == 1);
        InitApp.Model_account = "http://www.printhub.example/gone/";
        prompt.SetActive(false);
        // loadbackFlag is reset before each click, so each wait ends on that click's failed
        // request.
        foreach (GameObject b in new[] { user[4], sure }) // the like, the collect
        {
            LanralorPublic.loadbackFlag = false;
            Click(b);
            Wait(() => thrown.Count > 0 || LanralorPublic.loadbackFlag);
        }
        AndroidBack.BackScene();
        Click(cards[0].gameObject);
        // A failed detail load ends with loadDataFlag cleared.
        Wait(() => thrown.Count > 0 || !LanralorPublic.loadDataFlag);
        EngineLoop.Frame();
        Debug.Logged -= log;
        Assert.Empty(thrown);
        Assert.Equal("Request failed, please check the network", Text(InitApp.static_GameOb[12], 0));
        Assert.True(Open(12) && !prompt.activeSelf && !InitApp.modelInfoLike);
    }

    [Fact]
    public void C7_AlbumsAreCreatedListedFilledRenamedAndDeleted()
    {
        InitApp.User_PHPSESSID = Login("carol@example.com", "carol123");
        GameObject main = Go("main"), prompt = Prompt(), mine = InitApp.static_GameOb[6], list = Grid(mine);
        UIInput name = With<UIInput>("name");
        AndroidBack.nextScene(main);
        mine.name = "garvevik_MyCollect_Panel";
        mine.AddComponent<GetAlbum>().GO = new[] { list, Pre("L,_,L"), Go("add", mine) };
        GameObject add = Button("AddALbum_Add_Label", main, name.gameObject, prompt);
        // With an empty name, the add button neither prompts nor opens the album list.
        Click(add);
        EngineLoop.RunFrames(5);
        Assert.False(prompt.activeSelf || mine.activeSelf);
        var replies = new List<string>();
        // Each name is tried from the main screen. The repeated name is refused and the list stays
        // closed, which " (stays)" records.
        foreach (string a in new[] { "Robots", "Robots", "Cars" })
        {
            AndroidBack.BackScene();
            name.value = a;
            replies.Add(Reply(add, prompt) + (mine.activeSelf ? "" : " (stays)"));
        }
        Assert.Equal(new[] { "Album created", "An album of this name exists (stays)", "Album created" }, replies);
        // The two albums are listed in the order they were created.
        Wait(() => N(list) == 2);
        Assert.Equal(new[] { "Robots", "Cars" }, Names(list, 0));
        InitApp.AlbumSelectId = At(list, 0).GetComponent<SetData>().ItemId;
        // The button adds InitApp.AlbumInfoModelId to the album named by AlbumSelectId.
        GameObject collect = Button("AlbumInfo_Sure_Button", mine, Go("picker"), prompt);
        foreach (string model in new[] { "101", "103" })
        {
            InitApp.AlbumInfoModelId = model;
            Assert.Equal("Added to the album", Reply(collect, prompt));
        }

        // The album screen is static_GameOb[7]. Its two item templates differ in the texture's
        // children, and the series template hides its first child.
        GameObject album = InitApp.static_GameOb[7], scroll = Scroll(album), items = Go("items", scroll), title = Label("title", album), series = Pre("_,T,_,L");
        album.name = "garvevik_AlbumInfo_Panel";
        At(series, 0).SetActive(false);
        album.AddComponent<AlbumInfo>().GO = new[] { items, Pre("L,T(_,L,_,L,L,_,L,_,L),(_,L)"), Pre("L,T(_,L,_,L,L,_,L,L)"), series, title, Go("none"), Go("bar", album), scroll, Pull() };
        Click(At(list, 0));
        Wait(() => N(items) == 2);
        // Items are named albumItemOne and albumItemTwo, and the title shows the album's name.
        Assert.Equal(new[] { "albumItemOne", "albumItemTwo", "Robots" }, Kids(items).Select(i => i.name).Append(Text(title)));
        Assert.Equal(new[] { "Bob", "Owl", "3个" }, new[] { Text(items, 0, 0), Text(items, 0, 1, 1), Text(items, 1, 1, 6) });
        // The second item lists its three parts at children 2 to 4.
        Assert.Equal(new[] { "Dragon1", "Dragon2", "Dragon3" }, new[] { 2, 3, 4 }.Select(i => Text(items, 1, i, 3)));

        GameObject rename = Go("cjh_UpdateAlbum_Panel", null, false);
        UIInput newName = With<UIInput>("input", rename);
        rename.AddComponent<UpDateAlbum>().GO = new[] { Label("old", rename) };
        GameObject sure = Button("UpdateAlbum_Sure_Button", rename, null, newName.gameObject, prompt);
        AndroidBack.nextScene(rename);
        // The old-name label is the panel's second child, after the input, so Text(rename, 1)
        // reads it.
        Assert.Equal("Robots", Text(rename, 1));
        newName.value = " ";
        // A name of only a space is refused.
        Assert.Equal("Invalid value", Reply(sure, prompt));
        newName.value = "Bots";
        Assert.Equal("Album renamed", Reply(sure, prompt));
        Wait(() => !rename.activeSelf && Text(title) == "Bots" && N(items) == 2); // back on the album, reloaded
        foreach (string model in "102 104 105 106 107 108 109 110 111".Split()) // 11 models, 10 with 14 parts on page 1: a drag that stops 100 short of the bottom loads no more, one past it loads page 2
            Post(Hub + "collect", InitApp.User_PHPSESSID, new FormUrlEncodedContent(new Dictionary<string, string> { ["product_id"] = model, ["album_id"] = InitApp.AlbumInfoId }));
        Drag(scroll, 80);
        Wait(() => N(items) == 10);
        Drag(scroll, -3222);
        // The load row still off right after the short drag shows that no page was asked for.
        Assert.False(loadRow.activeSelf);
        Drag(scroll, -3330);
        Wait(() => N(items) == 11 && !loadRow.activeSelf);
        Assert.Equal("Album deleted", Reply(Button("AlbumInfo_DeleteAlbum_Button", album, Go("menu"), null, prompt), prompt));
        Wait(() => !album.activeSelf && N(list) == 1);
        Assert.Equal("Cars", Text(list, 0, 0));
        Click(At(list, 0)); // an empty album: its note, and the loading dialog closes
        // An empty album builds only the instantiated note, so the single item is named
        // none(Clone).
        Wait(() => N(items) == 1 && Kids(items)[0].name == "none(Clone)");
        Assert.False(Open(12));

        var thrown = new List<string>(); // failed requests end without an exception and show no reply: add, collect, rename, delete
        Action<string, string> log = (type, text) => { if (type == "Exception") thrown.Add(text); };
        Debug.Logged += log;
        InitApp.Model_account = "http://www.printhub.example/gone/";
        prompt.SetActive(false);
        GameObject delete = Button("AlbumInfo_DeleteAlbum_Button", album, Go("menu"), null, prompt);
        foreach (var (screen, b) in new[] { (album, delete), (rename, sure), (mine, collect), (main, add) }) // each from its own screen
        {
            AndroidBack.nextScene(screen);
            InitApp.MyAlbumFlag = false; // the album list keeps its rows
            LanralorPublic.loadbackFlag = false;
            Click(b);
            Wait(() => thrown.Count > 0 || LanralorPublic.loadbackFlag);
        }
        Debug.Logged -= log;
        Assert.Empty(thrown);
        Assert.False(prompt.activeSelf);
    }

    /// A paged list as IUpLoad, MyModel and IprintedModel index it: 0 grid, 1 card, 2 placeholder, 3 bar, 4 scroll, 5 heading, 6 pull.
    static GameObject[] List(GameObject panel, string card) { GameObject sc = Scroll(panel); return new[] { Grid(sc), Pre(card), Go("empty"), Go("bar", panel), sc, Label("heading", panel), Pull() }; }

    [Fact]
    public void C8_MyAndAnotherUsersUploadsModelsAndPrints()
    {
        string dave = InitApp.User_PHPSESSID = Login("91234567", "dave1234");
        foreach (var (id, seconds) in new[] { ("109", "7200"), ("122", "11400") })
        {
            Post(Hub + "uploadModel", dave, new MultipartFormDataContent { { new StringContent("Cup"), "name" }, { new ByteArrayContent(new byte[184]), "stl", "m.stl" } });
            Post(Hub + "print", dave, new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = id, ["support"] = "Everywhere", ["print_time"] = seconds }));
        }
        GameObject up = Go("garvevik_IUpload_Panel", null, false), mm = Go("garvevik_MyModel_Panel", null, false), pr = Go("cjh_IPrinted_Model_Panel", null, false);
        // Each list's GO array is kept, so g[5], the heading, leads back to its panel, and g[3],
        // the bar, tells whether rows were shown.
        GameObject[] u = up.AddComponent<IUpLoad>().GO = List(up, "T(_,L,_,L,_,L),(_,L)");
        GameObject[] m = mm.AddComponent<MyModel>().GO = List(mm, "T(_,_,L,_,L,_,L),(_,_,L)");
        GameObject[] p = pr.AddComponent<IprintedModel>().GO = List(pr, "_,_,T(_,_,L,L,L,L,L,L,L,L,L),(L)");
        AndroidBack.nextScene(Go("main"));
        var seen = new List<string>();
        // Nine openings, appended to seen in this order: no other user, then users 1 and 2, each
        // with uploads, models and prints.
        foreach (string other in new[] { "", "1", "2" })
            foreach (GameObject[] g in new[] { u, m, p })
            {
                InitApp.OtherUser_Id = other;
                AndroidBack.nextScene(g[5].transform.parent.gameObject);
                Wait(() => N(g[0]) > 0);
                Assert.False(Open(12)); // the loading dialog closes, also over an empty list
                // An entry reads "heading: count name" when the bar is active and "heading: none"
                // otherwise. The name path starts at child 2 of a print card and child 0 of the
                // others, then takes child 1 for uploads and child 2 otherwise.
                seen.Add(Text(g[5]) + ": " + (g[3].activeSelf ? N(g[0]) + " " + Text(g[0], 0, g == p ? 2 : 0, g == u ? 1 : 2) : "none"));
                // The user's own first print shows the Everywhere support setting at label 8 and 3
                // at label 10.
                if (g == p && other == "") Assert.Equal(new[] { "Everywhere", "3" }, new[] { Text(p[0], 0, 2, 8), Text(p[0], 0, 2, 10) });
                else if (g == p && other == "1") Assert.True(N(p[0]) >= 2); // Alice's seeded prints and any since
                AndroidBack.BackScene();
            }
        Assert.Equal(new[] { "My uploads: 7 Abacus", "My models: 2 Cup", "My prints: 2 Phone ...", "His uploads: 7 DNA Model", "His models: none" }, seen.Take(5));
        // seen[5], user 1's prints, is skipped, since its count may include prints made outside
        // this test.
        Assert.Equal(new[] { "His uploads: 7 Gear Set", "His models: none", "His prints: none" }, seen.Skip(6));
        AndroidBack.nextScene(up); // Bob's uploads all fail review meanwhile: a pull-down empties the list and ends
        Wait(() => N(u[0]) == 7);
        string alice = Login("alice@example.com", "alice123");
        // Type 2 marks each listed part as failed, so none of the uploads this list showed stays
        // shown.
        foreach (string part in "10101 10401 10801 11201 11601 12001 12401 12402 12403".Split())
            Post(Hub + "canforapp", alice, new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = part, ["type"] = "2" }));
        Drag(u[4], 80);
        // After the pull only one child is left, the bar hides, and refreshFlag returns to 0 when
        // the pull has ended.
        Wait(() => N(u[0]) == 1 && !u[3].activeSelf && up.GetComponent<IUpLoad>().refreshFlag == 0);
        var thrown = new List<string>(); // a failed request ends without an exception, its loading dialog says so
        Action<string, string> log = (type, text) => { if (type == "Exception") thrown.Add(text); };
        Debug.Logged += log;
        InitApp.Model_account = "http://www.printhub.example/gone/";
        AndroidBack.BackScene();
        AndroidBack.nextScene(up);
        Wait(() => thrown.Count > 0 || !LanralorPublic.loadDataFlag);
        EngineLoop.Frame();
        Debug.Logged -= log;
        Assert.Empty(thrown);
        Assert.Equal("Request failed, please check the network", Text(InitApp.static_GameOb[12], 0));
    }

    [Fact]
    public void C9_AdminReviewsModelsByTestStateAndSetsAPartsState()
    {
        GameObject panel = Go("garvevik_TestList_Panel", null, false), scroll = Scroll(panel), items = Go("items", scroll), title = Label("title", panel), series = Pre("_,T,_,L");
        GameObject[] b = Enumerable.Range(0, 4).Select(i => Go("button" + i, panel)).ToArray();
        // The buttons b[0], b[1], b[2] and b[3] are handed over in GO slots 1, 4, 5 and 6.
        panel.AddComponent<ModelTestList>().GO = new[] { items, b[0], null, scroll, b[1], b[2], b[3], Go("menu", panel), Pull(), Go("none"), title,
            Card("L,T(_,L,_,L,L,_,L,_,L),(_,L)", "ModelTest_ModelInfo_Button"), Pre("L,T(_,L,_,L,L,_,L,L)"), series };
        AndroidBack.nextScene(Go("main"));
        AndroidBack.nextScene(panel);
        // The list opens on the untested models, among them Globe.
        Wait(() => Kids(items).Count >= 2);
        Assert.Contains("Globe", Names(items, 1, 1));
        Click(b[2]); // 10 of the 26 passed models: a drag that stops 100 short of the bottom loads no more, one past it loads page 2
        Wait(() => Kids(items).Count == 10);
        Drag(scroll, -3132);
        Assert.False(loadRow.activeSelf);
        Drag(scroll, -3240);
        Wait(() => Kids(items).Count == 20 && !loadRow.activeSelf);
        // b[0] shows the failed models: two of them, with card flag 2 and a title of their own.
        Click(b[0]);
        Wait(() => Names(items, 1, 1).SequenceEqual(new[] { "Teapot", "Abacus" }));
        Assert.Equal("未通过模型", Text(title));
        Assert.Equal("2", Kids(items)[0].GetComponent<SetData>().modelTestFlag);
        // Child 3 of a card opens the detail in test mode for that model.
        Click(At(Kids(items)[0], 3));
        Assert.True(LanralorPublic.isModelTest && Open(5) && LanralorPublic.modelId == "130");
        AndroidBack.BackScene();
        // Half a wait with no condition lets any reload run before the list is compared.
        EngineLoop.RunUntil(() => false, 0.5); // back on the list: the chosen filter's list stays
        Assert.Equal(new[] { "Teapot", "Abacus" }, Names(items, 1, 1));
        AndroidBack.BackScene();
        AndroidBack.nextScene(panel); // reopened: the untested models under their own title
        Wait(() => Names(items, 1, 1).Contains("Globe"));
        Assert.Equal("待测试模型", Text(title));

        GameObject holder = Go("print", null, false), states = Go("states", holder, false), model = Go("Model", holder);
        for (int i = 0; i < 3; i++) With<UIToggle>("state" + i, states);
        model.AddComponent<MeshFilter>().mesh = new Mesh();
        ModelPrint print = holder.AddComponent<ModelPrint>();
        (print.ModelTestPanel, print.ModelPrintBtn, print.Model, print.modelSizeLabel) = (states, Go("print", holder), model, Label("size", holder));
        holder.SetActive(true);
        (InitApp.is_admin, LanralorPublic.printFlag, LanralorPublic.stlId) = ("1", 0, "13001");
        // Reads the part's current state straight from the model server. It is used as the index
        // of the toggle that should be on.
        Func<string> state = () => (string)Post("http://www.modelprint.example/app/stlUrl?id=13001", "", null)["is_for_app"];
        // Three rounds: an admin sets state 1, a non-admin's tap on 0 leaves it at 1, then the
        // admin sets 2.
        foreach (var (user, password, click, after) in new[] { ("alice@example.com", "alice123", 1, "1"), ("13800000002", "bob12345", 0, "1"), ("alice@example.com", "alice123", 2, "2") })
        {
            InitApp.User_PHPSESSID = Login(user, password);
            print.InitToggle();
            // After InitToggle, the wait holds until the toggles are shown with the server's
            // current state switched on.
            Wait(() => states.activeSelf && At(states, int.Parse(state())).GetComponent<UIToggle>().value);
            Click(At(states, click));
            if (click == 0) EngineLoop.RunUntil(() => false, 0.5); // Bob is no admin: the state stays
            Wait(() => state() == after);
        }
        foreach (string part in new[] { "12701", "12801" }) // the untested models all pass meanwhile: a pull-down shows the note and ends
            Post(Hub + "canforapp", InitApp.User_PHPSESSID, new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = part, ["type"] = "1" }));
        Drag(scroll, 80);
        // With no untested models left, the list holds only its note, and the spring returns to
        // -42.
        Wait(() => Kids(items).Count == 1 && scroll.GetComponent<SpringPanel>().target.y == -42);
        Click(b[2]); // 20 of the 28 passed models shown, when 8 others fail: the last page comes empty, the rows stay and the loading row goes
        Wait(() => Kids(items).Count == 10);
        Drag(scroll, -10000);
        Wait(() => Kids(items).Count == 20 && !loadRow.activeSelf);
        foreach (string part in "10101 10401 10501 10601 10801 10901 11001 11201".Split())
            Post(Hub + "canforapp", InitApp.User_PHPSESSID, new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = part, ["type"] = "2" }));
        // The load row shows while the third page is asked for, then hides when that page comes
        // back empty, leaving the 20 rows.
        Drag(scroll, -20000);
        Assert.True(loadRow.activeSelf);
        Wait(() => !loadRow.activeSelf);
        Assert.Equal(20, Kids(items).Count);
    }
}
