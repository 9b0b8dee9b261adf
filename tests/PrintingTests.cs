/*
 * Drives the app's printing screens end to end inside the engine loop. Each test builds the scene
 * objects a panel expects, wires the app's components to them through public fields, then sends
 * clicks and slider changes. It runs frames until the servers started in Connect answer. Connect
 * logs in and waits for the bound printer, while PrintPanel, SettingsPages and PrintFlow assemble
 * panels in the order their components read them; Loaded and StartPrint chain these into the
 * states later tests start from. Lines sent to the printer are read back through Sent and
 * PrintJson, and every test shares the static InitApp and LanralorPublic state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// Jobs D1-D7 (printing): logged in through app/login and connected to a printer of the connection
/// stand-in as ServerConnection does it, then the print panels built as the scene holds them.
public class PrintingTests : AppTest
{
    /// <summary>
    /// Collects every log entry that must fail the test. Log takes a lock before adding, so entries
    /// arriving from any thread are kept without racing each other.
    /// </summary>
    readonly List<string> errors = new List<string>();
    /// <summary>
    /// Anything whose type is not exactly "Log" is kept, so one such entry anywhere in a test makes
    /// the Assert.Empty in Dispose fail.
    /// </summary>
    void Log(string type, string text) { if (type != "Log") lock (errors) errors.Add(text); }
    /// <summary>
    /// Subscribing in the constructor means each test collects only what is logged from its own
    /// setup onward.
    /// </summary>
    public PrintingTests() { Debug.Logged += Log; }
    public override void Dispose() // every job ends with no error or exception logged
    {
        // Unsubscribed before the connection is closed and the base teardown runs, so messages
        // written during teardown itself are not counted against the test.
        Debug.Logged -= Log;
        ServerConnection.Closed();
        base.Dispose();
        // Checked last, after teardown, so a failing assertion here never skips closing the
        // connection or the base cleanup.
        Assert.Empty(errors);
    }

    /// <summary>
    /// Short helpers used throughout. R is the scene root, Go makes a named object under a parent,
    /// C adds a component to a new object and returns the component, G does the same but returns
    /// the object, and F runs one engine frame.
    /// </summary>
    static GameObject R => Scene.Root;
    static GameObject Go(string name, GameObject parent, bool active = true) => Scene.Make(name, parent, active);
    static T C<T>(string name, GameObject parent, bool active = true) where T : Component => Scene.Add<T>(Go(name, parent, active));
    static GameObject G<T>(string name, GameObject parent, bool active = true) where T : Component => C<T>(name, parent, active).gameObject;
    static void F() => EngineLoop.Frame();
    /// <summary>
    /// Makes n labels named Label_0 up to Label_(n-1), in order, so an object's index in the
    /// returned array matches the number in its name.
    /// </summary>
    static GameObject[] Labels(GameObject parent, int n) => Enumerable.Range(0, n).Select(i => G<UILabel>("Label_" + i, parent)).ToArray();
    /// <summary>
    /// Creates a button object carrying component T and, where T has a GO list, hands it the given
    /// objects.
    /// </summary>
    static GameObject Button<T>(string name, GameObject parent, params GameObject[] go) where T : MonoBehaviour
    {
        var c = Go(name, parent).AddComponent<T>();
        // The list is stored only when T declares a public field GO of type GameObject[];
        // otherwise the extra objects are ignored. Null entries stay in place, which lets callers
        // leave positions empty, as the reset buttons in D2 do.
        if (typeof(T).GetField("GO")?.FieldType == typeof(GameObject[])) typeof(T).GetField("GO").SetValue(c, go);
        return c.gameObject;
    }
    /// <summary>
    /// Read widgets back as the screens set them: a label's text, a progress bar's value, and
    /// whether a button is enabled.
    /// </summary>
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;
    static float V(GameObject go) => go.GetComponent<UIProgressBar>().value;
    static bool On(GameObject go) => go.GetComponent<UIButton>().isEnabled;
    static string Loc(string key) => Localization.Get(key);
    /// <summary>
    /// SendMessage("OnClick") reaches every component on the object that has an OnClick method, as
    /// a tap through NGUI would.
    /// </summary>
    static void Click(GameObject go) => go.SendMessage("OnClick");
    /// <summary>
    /// Open and Back go through AndroidBack, the navigation stack the app itself uses, so the panel
    /// order asserted through AndroidBack.Stack matches what a user would see.
    /// </summary>
    static void Open(GameObject go) => AndroidBack.nextScene(go);
    static void Back() => AndroidBack.BackScene();
    /// <summary>
    /// Runs frames until the condition holds or EngineLoop.RunUntil's limit of 15 is reached,
    /// returning whether it held. Wait turns a timeout into a failed assertion.
    /// </summary>
    static bool Until(Func<bool> done) => EngineLoop.RunUntil(done, 15);
    static void Wait(Func<bool> done) => Assert.True(Until(done));
    /// <summary>
    /// Copy of every line the printer connection has received since Connect emptied the queue,
    /// oldest first.
    /// </summary>
    static List<string> Sent() => StubServer.ConnectionServer.Received.ToList();
    /// <summary>
    /// A new client for each request, using the default proxy. The blocking .Result calls keep
    /// every test synchronous with the engine loop.
    /// </summary>
    static HttpClient Http => new HttpClient(new HttpClientHandler { Proxy = HttpClient.DefaultProxy, UseProxy = true });
    static byte[] Served(string url) => Http.GetByteArrayAsync(url).Result;
    /// <summary>
    /// Posts a URL-encoded form to a path under InitApp.Model_account and returns the reply body as
    /// text, e.g. Post("app/printList", "user_id=2").
    /// </summary>
    static string Post(string url, string form) => Http.PostAsync(InitApp.Model_account + url,
        new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
    const string Host = StubServer.ConnectionServer.FileHost;
    /// <summary>
    /// Maps a part id to its served file, e.g. Stl("10201") gives Host + "a10201.stl".
    /// </summary>
    static string Stl(string part) => Host + "a" + part + ".stl";

    /// Logs in with the phone log-in button (Alice: her PH3D0005, 105 x 105 x 110, older; Bob: his PH3D0002, 125 x 125 x 130,
    /// camera, reports downloads); ServerConnection's APPVerify:0 branch then connects the printer the app was bound to.
    static void Connect(bool bob = false)
    {
        // Servers come up first, and the scene is then built fresh for this test.
        Servers.Start();
        Scene.Build("2.0.0");
        // Empties the received queue so Sent() and PrintJson only ever see lines from this test.
        while (StubServer.ConnectionServer.Received.TryDequeue(out _)) { }
        // Cleared so the final Wait cannot pass on a connection left over from an earlier test.
        InitApp.IsConnect = InitApp._Server = false;
        InitApp.photoP = 0;
        // Each side starts at 140.0, larger than either printer, so the 105 asserted in D1 shows
        // the real printer size was read on connecting.
        InitApp.Machines_Actual_L = InitApp.Machines_Actual_W = InitApp.Machines_Actual_H = "140.0";
        // The binding is set before the click. The final Wait requires it to still name this
        // printer once connected, so connecting to a different printer times out.
        string sn = InitApp.Current_BindingPrinter_Id = bob ? "PH3D0002" : "PH3D0005";
        Open(Go("Login_Panel", R));
        // static_GameOb[1] is the timed tip panel. It is renamed and given a TipTimer whose label
        // at GO[1] is what Noting and D4 read.
        GameObject tip = InitApp.static_GameOb[1], conn = Go("Connection", R), button = Go("Once_Phone_log_Button", R);
        tip.name = "sjs_Tip_timer_Panel";
        tip.AddComponent<TipTimer>().GO = new[] { G<UISprite>("Tip_bg", tip), G<UILabel>("Tip_Label", tip) };
        conn.AddComponent<ServerConnection>();
        UIInput ph = C<UIInput>("Phone", button), pw = C<UIInput>("Password", button);
        (ph.value, pw.value) = bob ? ("13800000002", "bob12345") : ("13800000001", "alice123");
        // The array is positional: phone, password, the inactive main panel, then the object
        // carrying ServerConnection.
        button.AddComponent<UserLog>().input = new[] { ph.gameObject, pw.gameObject, Go("cjh_Main_Panel", R, false), conn };
        // One frame runs before the click so the new components' start-up code has executed.
        F();
        Click(button);
        Wait(() => InitApp.IsConnect && InitApp.Current_BindingPrinter_Id == sn);
    }

    /// The print panel (static_GameOb[9]): "3Dmodel" with LoadSTL, its camera, the progress bar, ModelPrint.
    class PrintPanel
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so Panel already refers to
        /// static_GameOb[9] and every part below is created under it.
        /// </summary>
        public GameObject Panel = InitApp.static_GameOb[9], Model, Camera, Loading, PrintButton, Confirm, Tools, Test, Bottom, Angle; public UISlider Progress; public UILabel Size;
        public PrintPanel()
        {
            R.transform.localScale = Vector3.one * (2f / 1136); // NGUI's UIRoot at a manual height of 1136
            (Camera = Go("Camera", Panel)).AddComponent<AdjustModel>();
            // Loading starts inactive. D1 checks that it is inactive again, with the bar at 1,
            // once the download has finished.
            Progress = C<UISlider>("Loading_ProgressBar", Loading = Go("Loading", Panel, false));
            (Model = Go("3Dmodel", Panel)).AddComponent<MeshFilter>();
            Model.AddComponent<MeshRenderer>();
            (Tools, Test, Bottom, Angle, Confirm) = (Go("Tools", Panel), Go("ModelTest", Panel, false), Go("Bottom", Panel), Go("Angle", Panel, false), Go("cjh_PrintConfirm_Panel", R, false));
            // Three toggles under ModelTest. D1 reads child 1 to see the part's test state.
            for (int i = 0; i < 3; i++) C<UIToggle>("ModelTest_" + i, Test);
            (PrintButton, Size) = (Go("Print_Button", Tools), C<UILabel>("Size_Label", Tools));
            // ModelPrint receives the test panel, print button, confirm panel, model and size
            // label. StartPrint relies on its print button opening the confirm panel.
            var print = Tools.AddComponent<ModelPrint>();
            (print.ModelTestPanel, print.ModelPrintBtn, print.PrintConPanel, print.Model, print.modelSizeLabel) = (Test, PrintButton, Confirm, Model, Size.gameObject);
            // LoadSTL's GO list is positional, so Camera fills three slots. Opening the panel then
            // either downloads the picked part or loads the bytes in LanralorPublic.stlData.
            Model.AddComponent<LoadSTL>().GO = new[] { Progress.gameObject, Loading, Bottom, Go("Tool_Bar", Panel), Go("Adjust_Bar", Panel, false), Camera,
                Go("More", Panel, false), Angle, Camera, Camera, Go("Back", Panel), Tools };
        }
    }

    /// Prints a part from "my models" with the item's print button (its file by default).
    static void Pick(string part, string file = null)
    {
        // A list item carrying SetData. ItemId takes the first three characters, so "10201" gives
        // model "102" and part "10201". modelStl points at the served file, and the file argument
        // can redirect it to one that does not exist.
        SetData data = Go("MyModel_Item", R).AddComponent<SetData>();
        (data.ItemId, data.Stl_Id, data.modelStl) = (part.Substring(0, 3), part, Stl(file ?? part));
        // The print button is created as a child of the item, and ButtonOnclick gets no GO list.
        Click(Button<ButtonOnclick>("MyModel_Print_Button", data.gameObject));
    }

    /// Connects, then prints part 01 of a model from "my models": the print panel opens and LoadSTL downloads
    /// the served STL. Alice's model 102 is 40 x 30 x 60 mm, Bob's 101 is 30 x 28 x 45 mm.
    static PrintPanel Loaded(bool bob = false)
    {
        Connect(bob);
        var panel = new PrintPanel();
        Pick(bob ? "10101" : "10201");
        Assert.True(panel.Panel.activeSelf);
        // Vertices appear only once the STL has been downloaded and parsed into the mesh.
        Wait(() => panel.Model.GetComponent<MeshFilter>().mesh.vertexCount > 0);
        // The result is not asserted, so Loaded continues whether or not the test panel opened
        // within the limit.
        EngineLoop.RunUntil(() => panel.Test.activeSelf, 5);
        F();
        return panel;
    }

    [Fact]
    public void D1_ModelFromMyListShowsTheServedStlFittedToThePrinter()
    {
        var panel = Loaded();
        Assert.Equal("105", InitApp.Machines_Actual_L);
        // A binary STL stores its triangle count as a 32-bit integer right after its 80-byte
        // header, so the mesh must hold exactly that many triangles.
        Assert.Equal(BitConverter.ToInt32(Served(Stl("10201")), 80), panel.Model.GetComponent<MeshFilter>().mesh.triangles.Length / 3);
        Assert.Equal(new Vector3(30, 40, 60), InitApp.ModelSize); // file x / y come in as y / x
        // The printer's 110 mm height maps to 200 units, so each millimetre of the model is 200 /
        // 110 ≈ 1.818 units at the fitted scale.
        Assert.Equal(200f / 110, panel.Model.transform.localScale.x, 4); // the printer's largest side is 200 units
        Assert.Equal("X: 30.0  Y: 40.0  Z: 60.0", panel.Size.text);
        // Once loading ends, the spinner is hidden, the bar is full, and stlId holds the part that
        // was picked.
        Assert.Equal((false, 1f, "10201"), (panel.Loading.activeSelf, panel.Progress.value, LanralorPublic.stlId));
        Assert.True(panel.Test.transform.GetChild(1).GetComponent<UIToggle>().value); // for an admin: the part's test state 1
    }

    [Fact]
    public void D1_BytesOfABigModelShrinkToTheBedAndAMissingFileIsReported()
    {
        Connect();
        var panel = new PrintPanel();
        (LanralorPublic.stlData, LanralorPublic.printFlag) = (Served(Stl("13001")), 2); // 150 x 110 x 130 mm, as a creation tool hands it on
        Open(panel.Panel);
        F();
        // Swapped as in D1: the file's 150 x 110 arrives as x 110, y 150.
        Assert.Equal(new Vector3(110, 150, 130), InitApp.ModelSize);
        // Traced through a factor of 0.7: 110 x 0.7 = 77, 150 x 0.7 = 105 and 130 x 0.7 = 91, so
        // the longest side exactly fills the 105 mm bed.
        Assert.Equal("X: 77.0  Y: 105.0  Z: 91.0", panel.Size.text); // shrunk by 105 / 150
        // No part id, because this model did not come from the list.
        Assert.Equal("", LanralorPublic.stlId);
        Back();
        (LanralorPublic.stlData, LanralorPublic.printFlag) = (new byte[84], 2); // a file with no triangles: empty, its scale kept
        Open(panel.Panel);
        F();
        Assert.Equal((Vector3.one, "X: 0.0  Y: 0.0  Z: 0.0"), (panel.Model.transform.localScale, panel.Size.text));
        Back();
        // Cleared first so the Wait below only sees the error reported for this request.
        LanralorPublic.loadData_String = "";
        Pick("10201", "99999"); // then from the list: a part whose file is missing
        Wait(() => LanralorPublic.loadData_String == "Request_an_error_return");
        // The failed download leaves the mesh empty and the spinner hidden.
        Assert.Equal((0, false), (panel.Model.GetComponent<MeshFilter>().mesh.vertexCount, panel.Loading.activeSelf));
    }

    [Fact]
    public void D2_ScaleSlidersRotateOrbitAndResetsAdjustTheModel()
    {
        var panel = Loaded();
        Transform model = panel.Model.transform, cam = panel.Camera.transform;
        // The fitted scale is kept so it can be compared after the reset button.
        Vector3 fitted = model.localScale;
        GameObject bar = Go("PrintScale_Panel", panel.Panel, false);
        var adjust = bar.AddComponent<ModelAdjust>();
        // Builds one slider group, a panel holding a switch button and a slider. The panel and
        // button go back through out parameters straight into ModelAdjust's fields.
        UISlider Slider(string n, out GameObject holder, out GameObject button)
        {
            button = Go(n + "_Button", holder = Go(n + "_Panel", bar));
            return C<UISlider>(n + "_Slider", holder);
        }
        UISlider xyz = Slider("XYZ", out adjust.XYZPanel, out adjust.XYZBtn), z = Slider("Z", out adjust.ZPanel, out adjust.ZBtn), xy = Slider("XY", out adjust.XYPanel, out adjust.XYBtn);
        (adjust.XYZSlider, adjust.ZSlider, adjust.XYSlider, adjust.reduceBtn, adjust.addBtn, adjust.model) = (xyz.gameObject, z.gameObject, xy.gameObject, Go("Reduce", bar), Go("Add", bar), panel.Model);
        // Scale, rotate and more buttons, each with a Label, followed by the angle label. tools[3]
        // is that angle label, which the full reset later writes.
        GameObject[] tools = new[] { "Print_Scale_Button", "Print_Rotate_Button", "Print_More_Button" }.Select(n => C<UILabel>("Label", Go(n, panel.Tools)).transform.parent.gameObject)
            .Append(G<UILabel>("Angle_Label", panel.Tools)).ToArray();
        // ButtonOnclick's GO lists the other tool buttons, the bottom bar and the panel to show,
        // so pressing scale hides the bottom bar and opens the scale bar.
        tools[0].AddComponent<ButtonOnclick>().GO = new[] { tools[1], tools[2], panel.Bottom, bar };
        tools[1].AddComponent<ButtonOnclick>().GO = new[] { tools[0], tools[2], panel.Bottom, Go("PrintRotate_Panel", panel.Panel, false) };
        Click(tools[0]);
        F();
        // modelAdjustFlag 1 marks scale mode, and only the XYZ group is visible at first.
        Assert.True(InitApp.modelAdjustFlag == 1 && bar.activeSelf && !panel.Bottom.activeSelf && adjust.XYZPanel.activeSelf && !adjust.ZPanel.activeSelf);
        // At the fitted scale of 200 / 110, the 60 mm height is about 109 units, so the slider
        // starts near 109 / 200 ≈ 0.545.
        Assert.Equal(60 * fitted.z / 200, xyz.value, 4); // the largest side over the 200-unit bed
        xyz.value = 0.15f; // half size: 30 units high, still seated on the bed
        // Position z tracks half the height, which keeps the base on the bed: 30 units high gives
        // 15.
        Assert.Equal(15f, model.localPosition.z, 3);
        xyz.value = 0.3f; // 0.3 of the bed: 60 units high, scale 1
        F();
        Assert.Equal((1f, 30f), ((float)Math.Round(model.localScale.x, 3), (float)Math.Round(model.localPosition.z, 3))); // seated on the bed
        // At scale 1, each unit is 110 / 200 = 0.55 mm, so 30 x 0.55 = 16.5, 40 x 0.55 = 22 and 60
        // x 0.55 = 33.
        Assert.Equal("X: 16.5  Y: 22.0  Z: 33.0", panel.Size.text); // 60 of 200 units of a 110 mm printer
        // Add steps the slider up, and the model grows along with it.
        Click(adjust.addBtn);
        Assert.True(xyz.value > 0.3f && model.localScale.z > 1);
        Click(adjust.XYZBtn); // on to the Z-only slider
        Assert.True(adjust.ZPanel.activeSelf && !adjust.XYZPanel.activeSelf);
        z.value = 0.39f; // dragged: its first change only records where it started
        z.value = 0.4f;
        Click(adjust.ZBtn); // on to the XY slider
        xy.value = 0.8f;
        F();
        // 0.8 of 200 units spread over the 40 mm side gives a y scale of 160 / 40 = 4.
        Assert.Equal(0.8f * 200 / 40, model.localScale.y, 4); // its z is the longest side: y (40) is the larger of x and y
        Click(adjust.XYBtn); // back to the XYZ slider, whose onChange must not keep the Z stretch
        xyz.value = 1f;
        F();
        // The reset button's GO puts the model first, then two unused null slots, then the three
        // sliders. It restores the fitted scale and the size text.
        Click(Button<ButtonOnclick>("PrintScale_Reset_Button", bar, panel.Model, null, null, xyz.gameObject, z.gameObject, xy.gameObject));
        F();
        Assert.Equal((fitted, "X: 30.0  Y: 40.0  Z: 60.0"), (model.localScale, panel.Size.text));
        Click(tools[1]);
        // modelAdjustFlag 2 marks rotate mode.
        Assert.Equal(2, InitApp.modelAdjustFlag);

        GameObject orbit = Go("Adjust_Tools", panel.Panel, false), tabs = Go("Tabs", panel.Panel), more = Go("Print_More_Panel", panel.Panel);
        for (int i = 0; i < 3; i++) Go("Tool_" + i, orbit);
        for (int i = 0; i < 4; i++) C<UILabel>("Label", Go("Icon", Go("Tab_" + i, tabs)).transform.parent.gameObject);
        // Adjust model shows the orbit tools, enables AdjustModel on the camera, hides the more
        // panel and clears modelAdjustFlag to 0.
        Click(Button<ButtonOnclick>("Print_AdjustModel_Button", more, orbit, panel.Camera, tabs));
        Assert.True(panel.Camera.GetComponent<AdjustModel>().enabled && orbit.activeSelf && !more.activeSelf && InitApp.modelAdjustFlag == 0);
        F();
        // One touch moved 100 pixels sideways; starting from 180 degrees, 100 x 0.3 = 30 brings
        // the camera to 210.
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(300, 300), deltaPosition = new Vector2(100, 0) });
        F();
        Assert.Equal(210f, cam.eulerAngles.y, 2); // 0.3 degree a pixel
        // The model is scaled and turned first, so the full reset has something to undo.
        model.localScale *= 2;
        model.localRotation = Quaternion.Euler(90, 0, 0);
        Click(Button<ButtonOnclick>("Print_AllReset_Button", panel.Panel, panel.Model, panel.Camera, panel.Camera, tools[3], null, null, null, panel.Angle));
        // The full reset puts the camera back at z 380 facing 180 degrees, and sets both the angle
        // label and rotateSize to 90.
        Assert.Equal((new Vector3(0, 0, 380), 180f, "90°", 90), (cam.localPosition, (float)Math.Round(cam.localEulerAngles.y, 3), Text(tools[3]), InitApp.rotateSize));
        Assert.Equal((InitApp.ModelScale, Quaternion.identity), (model.localScale, model.localRotation));
    }

    /// The settings page (sjs_PrintParam_Panel), the layer-height list it opens and the page adding a value.
    class SettingsPages
    {
        public GameObject Main, Page, List, Grid, Add, AddButton; public GameObject[] Labels; public UIInput Custom;
        public SettingsPages()
        {
            // Each instance builds a fresh scene, which is how D3 starts the app again after
            // EngineLoop.Reset.
            Scene.Build("2.0.0");
            Go("Methods", R).AddComponent<PublicMethods>();
            Open(Main = Go("cjh_Main_Panel", R));
            Page = Go("sjs_PrintParam_Panel", R, false);
            // Five labels whose defaults D3 asserts in this order: layer height, two numeric
            // settings, support and adhesion.
            Page.AddComponent<DataSynchronization>().GO = Labels = PrintingTests.Labels(Page, 5);
            Page.AddComponent(Type.GetType("SaveData, CompilerGenerated"));
            List = Go("sjs_EachLayer_Panel", R, false);
            // The item template sits under an inactive Prefabs root with no parent, so only its
            // copies inside the grid are shown.
            GameObject scroll = Go("Scroll", List), item = Go("Item", Go("Prefabs", null, false));
            Scene.Add<UIScrollView>(scroll); Scene.Add<UIPanel>(scroll);
            Grid = G<UIGrid>("Grid", scroll);
            item.AddComponent<gp>().GO = new[] { G<UILabel>("Value", item), G<UIToggle>("Check", item) };
            var select = List.AddComponent<GetSelectedData>();
            (select.GO, select.pref) = (new[] { Grid, Go("Footer", List), scroll }, item);
            Custom = C<UIInput>("Input", Add = Go("sjs_AddThick_Panel", R, false));
            (AddButton = Go("AddThick_Button", Add)).AddComponent<cn>().GO = Custom.gameObject;
        }
        /// <summary>
        /// Only active children of the grid count, so hidden rows are left out of Items, Item and
        /// Checked.
        /// </summary>
        IEnumerable<GameObject> All => Enumerable.Range(0, Grid.transform.childCount).Select(i => Grid.transform.GetChild(i).gameObject).Where(g => g.activeSelf);
        public string[] Items() => All.Select(g => Text(g.GetComponent<gp>().GO[0])).ToArray();
        /// <summary>
        /// First throws when the value is not listed, which fails the test at that point.
        /// </summary>
        public GameObject Item(string value) => All.First(g => Text(g.GetComponent<gp>().GO[0]) == value);
        public bool Checked(string value) => Item(value).GetComponent<gp>().GO[1].GetComponent<UIToggle>().value;
    }

    [Fact]
    public void D3_PickedAndCustomSettingsAreKeptAcrossAStartAndRestored()
    {
        var s = new SettingsPages();
        // Entering from the main panel sets MainToParameterSettings.
        Click(Button<GoTO>("Main_PrintParam_Button", s.Main, s.Page));
        Assert.True(InitApp.MainToParameterSettings);
        Assert.Equal(new[] { "0.1", "10", "30", Loc("Touching Buildplate"), Loc("Raft") }, s.Labels.Select(Text));
        GameObject open = Button<GoTO>("PrintParam_EachLayer_Button", s.Page, s.List);
        Click(open);
        F();
        // The four built-in layer heights, with the current one ticked.
        Assert.Equal(new[] { "0.1", "0.15", "0.2", "0.3" }, s.Items());
        Assert.True(s.Checked("0.1"));
        Click(s.Item("0.2")); // pick 0.2: the list closes
        F();
        Assert.Equal((false, "0.2"), (s.List.activeSelf, PublicMethods.Default_Basi_Dic["layer_height"]));
        Open(s.Add); // a custom value joins the list
        s.Custom.value = "0.25";
        Click(s.AddButton);
        // The custom value is stored pipe-joined after the built-in ones under sjs_EachLayer_Item,
        // and the add page closes.
        Assert.Equal((false, "0.1|0.15|0.2|0.3|0.25"), (s.Add.activeSelf, PlayerPrefs.GetString("sjs_EachLayer_Item")));
        Click(open);
        F();
        Assert.Equal(new[] { "0.1", "0.15", "0.2", "0.3", "0.25" }, s.Items());
        Assert.True(s.Checked("0.2"));
        Back();
        Back(); // leaving the page keeps the settings

        // EngineLoop.Reset and AndroidBack.clean drop the scene and the navigation stack, but
        // PlayerPrefs persist, so the rebuilt page must read 0.2 back.
        EngineLoop.Reset(); // the next start reads them back
        AndroidBack.clean();
        s = new SettingsPages();
        Open(s.Page);
        Assert.Equal("0.2", Text(s.Labels[0]));
        GameObject confirm = Go("sjs_Tip_Reduction_Panel", R, false); // restore the layer height
        Click(Button<ReductionGOTO>("Rection_EachThick_Button", s.Page, confirm));
        Assert.True(confirm.activeSelf);
        Click(Button<ReductionParameters>("Reduction_Sure_Button", confirm));
        // Restoring the layer height brings 0.1 back and empties the stored custom list.
        Assert.Equal((false, "0.1", ""), (confirm.activeSelf, PublicMethods.Default_Basi_Dic["layer_height"], PlayerPrefs.GetString("sjs_EachLayer_Item")));
    }

    [Fact]
    public void D3_CustomValueOutOfRangeOrTwiceIsRefusedAndRestoreAllWorksOnAFreshInstall()
    {
        var s = new SettingsPages();
        Click(Button<GoTO>("Main_PrintParam_Button", s.Main, s.Page));
        Open(s.Add);
        s.Custom.value = "0.4"; // over 0.35: dropped, the page stays
        Click(s.AddButton);
        Assert.True(s.Add.activeSelf);
        s.Custom.value = "0.15"; // listed already: the tip says so
        Click(s.AddButton);
        // A duplicate is reported through LogReTipLabel on the tip panel, and nothing is stored.
        Assert.Equal((Loc("This_value_already"), true, ""), (InitApp.LogReTipLabel, InitApp.static_GameOb[1].activeSelf, PlayerPrefs.GetString("sjs_EachLayer_Item")));
        Back(); // the tip, then the page adding a value
        Back();
        Open(s.List);
        // Picking 0.3 and changing support alter the working settings, so restore all has
        // something to undo.
        Click(s.Item("0.3")); // a fresh install keeps the factory set apart
        PublicMethods.Default_Basi_Dic["support"] = "Everywhere";
        GameObject confirm = Go("sjs_Tip_Reduction_Panel", R, false);
        Click(Button<ReductionGOTO>("Rection_AllParam_Button", s.Page, confirm));
        Click(Button<ReductionParameters>("Reduction_Sure_Button", confirm));
        // After restore all, both settings are back to their defaults and Default_Basi holds
        // nothing.
        Assert.Equal(("0.1", "Touching Buildplate", ""), (PublicMethods.Default_Basi_Dic["layer_height"], PublicMethods.Default_Basi_Dic["support"], PlayerPrefs.GetString("Default_Basi")));
    }

    /// <summary>
    /// Labels first, then buttons from Button_0 up, then toggles named G1_1_Toggle, G1_2_Toggle and
    /// so on, each with a Label child. The toggle object, not its label, is returned.
    /// </summary>
    static GameObject[] Widgets(GameObject parent, int labels, int buttons = 0, int toggles = 0) => Labels(parent, labels)
        .Concat(Enumerable.Range(0, buttons).Select(i => G<UIButton>("Button_" + i, parent)))
        .Concat(Enumerable.Range(0, toggles).Select(i => C<UILabel>("Label", G<UIToggle>("G1_" + (i + 1) + "_Toggle", parent)).transform.parent.gameObject)).ToArray();

    [Fact]
    public void D3_BeginnerOrExpertSettingsOnThePrintConfirmPanel()
    {
        Scene.Build("2.0.0");
        Go("Methods", R).AddComponent<PublicMethods>();
        // The settings block is a prefab under an inactive root. The init component copies it into
        // the confirm panel, where Unity names the copy with a "(Clone)" suffix.
        GameObject confirm = Go("cjh_PrintConfirm_Panel", R, false), pref = Go("zaldevel_Print_Param_Prefabs_Panel", Go("Prefabs", null, false));
        GameObject[] Toggles(params string[] names) => names.Select(n => C<UILabel>("Label", G<UIToggle>(n, pref)).transform.parent.gameObject).ToArray();
        // w holds 7 labels, the Retraction bar, then 9 labels, 2 buttons and 3 toggles, 22 entries
        // in all. Skip(19) therefore leaves exactly the three G1 toggles.
        GameObject[] w = Labels(pref, 7).Append(G<UIScrollBar>("Retraction", pref)).Concat(Widgets(pref, 9, 2, 3)).ToArray(), support = w.Skip(19).ToArray();
        GameObject[] modes = Toggles("Xinshou_Toggle", "Zhuanjia_Toggle"), quality = Toggles("Fine", "Normal", "Fast"), links = Labels(R, 17);
        var ds = pref.AddComponent<DataSynchronization>();
        ds.GO = w;
        GameObject expert = G<UIScrollView>("Zhuanjia_Panel", pref);
        Scene.Add<UIPanel>(expert);
        modes[0].GetComponent<UIToggle>().startsActive = true;
        // Groups 5 and 6 make the two mode toggles one exclusive set and the three support toggles
        // another.
        foreach (var t in modes.Concat(support)) t.GetComponent<UIToggle>().group = t.name.StartsWith("G1") ? 6 : 5;
        // Choosing a support toggle passes its name to SetZhiCheng.
        foreach (var t in support) EventDelegate.Add(t.GetComponent<UIToggle>().onChange, () => { if (UIToggle.current.value) ds.SetZhiCheng(UIToggle.current.name); });
        var mode = pref.AddComponent<ZALDEVEL_Print_Param_Panel>();
        (mode.Xinshou_Toggle, mode.Zhuanjia_Toggle, mode.Xinshou_Panel, mode.Zhuanjia_Panel, mode.Zhuanjia_More_Panel) = (modes[0], modes[1], Go("Xinshou_Panel", pref), expert, Go("More_Panel", pref, false));
        (mode.Zhuanjia_Show_More, mode.Zhuanjia_Hide_More, mode.Jingdu_Toggles, mode.Zhicheng_Toggles) = (Go("Show_More", pref), Go("Hide_More", pref), quality.ToList(), support.ToList());
        Button<GoTO>("PrintParam_EachLayer_Button", pref, new GameObject[1]);
        // PrintSendData's GO starts with an empty slot, then quality, support and the beginner
        // toggle. The copy is asserted to have links[0] in that first slot.
        Button<PrintSendData>("PrintConfirm_Print_New_Button", pref, quality.Prepend(null).Concat(support).Append(modes[0]).ToArray());
        dynamic init = confirm.AddComponent(Type.GetType("ZALDEVEL_Panel_Init, CompilerGenerated")); // 002's, the one wiring this panel
        (init.Panel, init.Pref, init.paramLinkPanel) = (confirm, pref, links);
        // Two frames give the init component time to copy and wire the prefab before the clone is
        // looked up.
        Open(confirm);
        EngineLoop.RunFrames(2);
        Transform clone = confirm.transform.Find("zaldevel_Print_Param_Prefabs_Panel(Clone)");
        GameObject Part(string name) => clone.Find(name).gameObject;
        Color LabelOf(string name) => Part(name).GetComponentInChildren<UILabel>().color;
        Assert.Same(links[1], Part("PrintParam_EachLayer_Button").GetComponent<GoTO>().GO[0]);
        Assert.Same(links[0], Part("PrintConfirm_Print_New_Button").GetComponent<PrintSendData>().GO[0]);
        // The copy shows the synced defaults: layer height 0.1, retraction on with its button
        // enabled, and the second support toggle chosen.
        Assert.Equal(("0.1", 1f, true, true), (Text(Part("Label_0")), V(Part("Retraction")), On(Part("Button_1")), Part("G1_2_Toggle").GetComponent<UIToggle>().value));
        Assert.True(Part("Xinshou_Panel").activeSelf && !Part("Zhuanjia_Panel").activeSelf); // beginner first
        Click(Part("G1_1_Toggle")); // support everywhere
        // The chosen support's label turns white, and the others turn black.
        Assert.Equal(("Everywhere", Color.white, Color.black), (PublicMethods.WebPrintDataAndBasi["support"], LabelOf("G1_1_Toggle"), LabelOf("G1_2_Toggle")));
        Click(Part("Zhuanjia_Toggle")); // expert: all settings, more on demand
        Assert.True(!Part("Xinshou_Panel").activeSelf && Part("Zhuanjia_Panel").activeSelf && !Part("More_Panel").activeSelf);
        Assert.Equal(Color.black, LabelOf("Xinshou_Toggle"));
        Click(Part("Show_More"));
        Assert.True(Part("More_Panel").activeSelf && Part("Zhuanjia_Panel").GetComponent<UIScrollView>().enabled);
        // Moving the scrollbar to 0 writes "0" to retraction_enable and disables Button_1.
        Part("Retraction").GetComponent<UIScrollBar>().value = 0; // retraction off: its settings greyed
        Assert.Equal(("0", false), (PublicMethods.Default_Basi_Dic["retraction_enable"], On(Part("Button_1"))));
    }

    /// After the print panel: the confirm panel, the slicing / download tip (static_GameOb[38]) and the printing panel.
    class PrintFlow
    {
        /// <summary>
        /// Tip is read from static_GameOb[38] when the flow object is created, so it must already
        /// exist at that point.
        /// </summary>
        public PrintPanel Panel; public GameObject Confirm, PrintButton, Tip = InitApp.static_GameOb[38], Printing, Photo; public GameObject[] Live, Status;
        public PrintFlow(PrintPanel panel)
        {
            Go("Methods", R).AddComponent<PublicMethods>();
            Confirm = (Panel = panel).Confirm;
            Confirm.AddComponent<DataSynchronization>().GO = Widgets(Confirm, 17, 2, 3);
            PrintButton = Button<PrintSendData>("PrintConfirm_Print_Button", Confirm);
            Tip.name = "sjs_Tip_PrintLoad_Panel";
            Go("Background", Tip);
            Printing = Go("sjs_Printing_Panel", R, false);
            // Status indices used by the tests: 2 sliced, 4 the message label, 5 and 6 the slice
            // and download sliders, 7 the printing panel.
            Tip.AddComponent<PrintStatus>().GO = Status = new[] { Go("Status", Tip), Go("Slicing", Tip), Go("Sliced", Tip), Go("Other", Tip),
                G<UILabel>("Message", Tip), G<UISlider>("Slice_Slider", Tip), G<UISlider>("Download_Slider", Tip), Printing, Go("Download_Error", Tip) };
            // Live holds nine labels at 0 to 8, the progress slider at 9, and three time labels at
            // 10 to 12.
            Printing.AddComponent<RealTimeUp>().GO = Live = Labels(Go("Live", Printing), 9).Append(G<UISlider>("Progress", Printing)).Concat(Labels(Go("Time", Printing), 3)).ToArray();
            Printing.AddComponent<DataSynchronization>().GO = Widgets(Go("Params", Printing), 17, 2);
            Printing.AddComponent<sendMyprintMode>();
            (Photo = G<UITexture>("Tx_Texture", Printing)).AddComponent<TXImg>().GO = new[] { G<UILabel>("File_Label", Printing), Go("Tip_PrintImg_bg_Sprite", R, false) };
        }
    }

    /// <summary>
    /// Takes the last line starting with "APPPrint:", drops its 9-character prefix, and parses the
    /// rest as a JSON object of string values.
    /// </summary>
    static Dictionary<string, string> PrintJson() =>
        System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(Sent().Last(l => l.StartsWith("APPPrint:")).Substring(9));

    /// Bob prints his model 101 on his PH3D0002 with the full settings, until the printing panel shows.
    static PrintFlow StartPrint()
    {
        var flow = new PrintFlow(Loaded(true));
        Click(flow.Panel.PrintButton);
        Until(() => flow.Confirm.activeSelf);
        Click(flow.PrintButton);
        Assert.True(InitApp.static_GameOb[0].activeSelf); // waiting for the printer
        // Both the panel and InitApp.Printing must be set, so a panel shown without the printer
        // confirming does not pass.
        Wait(() => flow.Printing.activeSelf && InitApp.Printing);
        return flow;
    }

    [Fact]
    public void D4_PrintWithFullSettingsIsSlicedDownloadedAndRecorded()
    {
        var flow = StartPrint();
        // Starting a print leaves a screenshot file at ScreenImagePath.
        Assert.True(System.IO.File.Exists(LanralorPublic.ScreenImagePath));
        Assert.Equal("0.1", Text(flow.Confirm.GetComponent<DataSynchronization>().GO[0]));
        var print = PrintJson();
        Assert.Equal(("10101", "2", "0.1", "10", "30", "1", "2", "1.75"), (print["id"], print["uid"], print["layer_height"], print["fill_density"],
            print["print_speed"], print["support"], print["platform_adhesion"], print["filament_diameter"]));
        // Model 101 is 45 mm high, and 65 / 45 = 1.4444. That factor fills the three diagonal
        // entries of the 3 x 3 matrix, with zeros elsewhere.
        Assert.Matches(@"^(1\.44444\d*),0,0,0,\1,0,0,0,\1$", print["m"]); // under 0.4 of the bed: grown to 65 of its 130 mm height
        Assert.Equal((1f, 1f, "6000"), (V(flow.Status[5]), V(flow.Status[6]), InitApp.allTime)); // sliced, downloaded; 200 layers at 30 s
        Assert.Equal(("0.1", Loc("Raft")), (Text(flow.Printing.GetComponent<DataSynchronization>().GO[0]), Text(flow.Printing.GetComponent<DataSynchronization>().GO[4]))); // as sliced
        // Retries until the server's print list for user 2 records this part.
        Wait(() => Post("app/printList", "user_id=2").Contains("\"attachment_id\":\"10101\""));
        Assert.Equal("10101.gcode", Text(flow.Photo.GetComponent<TXImg>().GO[0]));
        Wait(() => flow.Photo.GetComponent<UITexture>().mainTexture != null);
        GameObject tip = InitApp.static_GameOb[1]; // the printer heats first: its timed tip opens over the printing panel (as in D5)
        Wait(() => Text(tip.GetComponent<TipTimer>().GO[1]) == Loc("Is_the_heating") && !tip.activeSelf); // and has closed: the back button is the printing panel's
        Click(Button<GoTO>("Printing_Back_Button", flow.Printing)); // back to the model, then the list: the next model shows
        Back();
        // Picking the next model after going back must update the size label, showing the panel
        // still loads after a print.
        Pick("10201");
        Wait(() => flow.Panel.Size.text == "X: 30.0  Y: 40.0  Z: 60.0");
    }

    [Fact]
    public void D4_AGeneratedModelIsUploadedThenPrintedWithPresets()
    {
        Connect();
        var flow = new PrintFlow(new PrintPanel());
        GameObject box = Go("Box", R);
        Mesh mesh = new Mesh();
        // A tetrahedron 20 x 10 x 5 built from four vertices and four triangles, then turned into
        // STL bytes by createStlData.
        mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(20, 0, 0), new Vector3(0, 10, 0), new Vector3(0, 0, 5) };
        mesh.triangles = new[] { 0, 2, 1, 0, 1, 3, 0, 3, 2, 1, 2, 3 };
        box.AddComponent<MeshFilter>().mesh = mesh;
        (LanralorPublic.stlData, LanralorPublic.printFlag) = (LanralorPublic.createStlData(box, "Draw_stl", 2), 4); // as the drawing tool (T3D) hands it on
        Open(flow.Panel.Panel);
        F();
        Assert.Equal(4, flow.Panel.Model.GetComponent<MeshFilter>().mesh.triangles.Length / 3);
        GameObject[] toggles = Widgets(flow.Confirm, 0, 0, 7);
        // The presets button's GO starts with an empty slot, so toggles[i] sits at GO[i + 1].
        GameObject presets = Button<PrintSendData>("PrintConfirm_Print_New_Button", flow.Confirm, toggles.Prepend(null).ToArray());
        foreach (int i in new[] { 1, 5, 6 }) toggles[i].GetComponent<UIToggle>().value = true; // quality 2, no support, presets on
        Click(flow.Panel.PrintButton);
        Until(() => flow.Confirm.activeSelf);
        Click(presets); // still uploading: the tip says so
        Assert.Equal(("Model_data_is_uploading", true), (LanralorPublic.prompt_string, InitApp.static_GameOb[13].activeSelf));
        Back();
        // The upload has finished once stlId is set.
        Wait(() => LanralorPublic.stlId != "");
        // Asks the server for the URL of the uploaded id; the file served there must be byte for
        // byte the uploaded data.
        string url = System.Text.Json.JsonDocument.Parse(Post("app/stlUrl", "id=" + LanralorPublic.stlId)).RootElement.GetProperty("stl").GetString();
        Assert.Equal(LanralorPublic.stlData, Served(url));
        Click(presets);
        Wait(() => flow.Tip.activeSelf);
        var print = PrintJson();
        // With presets, quality and support are sent, and layer_height is left out.
        Assert.Equal((LanralorPublic.stlId, "2", "0", false), (print["id"], print["quality"], print["support"], print.ContainsKey("layer_height")));
        Wait(() => flow.Status[2].activeSelf); // sliced; an older printer reports no download
        Assert.False(flow.Status[6].activeSelf);
        for (int i = 0; i < 3; i++) Back(); // the tip, the confirm and print panels: on the list, a library model shows its own file
        Pick("11901"); // model 119, 40 x 40 x 100 mm
        Wait(() => flow.Panel.Size.text == "X: 40.0  Y: 40.0  Z: 100.0");
    }

    /// Runs frames until done and the timed tip panel (static_GameOb[1]) is closed, noting each text it showed.
    static bool Noting(List<string> tips, Func<bool> done) => Until(() =>
    {
        // Reads the tip each frame. A text is added only when it differs from the last one noted,
        // so a tip seen over many frames counts once.
        GameObject tip = InitApp.static_GameOb[1];
        string text = tip.activeSelf ? Text(tip.GetComponent<TipTimer>().GO[1]) : null;
        if (text != null && tips.LastOrDefault() != text) tips.Add(text);
        return done() && !tip.activeSelf;
    });

    [Fact]
    public void D5_LiveStatusFollowsThePrinterAndPauseResumeStopReachIt()
    {
        var flow = StartPrint();
        var printer = StubServer.PrinterTable.Get("PH3D0002");
        var tips = new List<string>();
        // Waits until layer 2 is reached and the heating tip has closed.
        Assert.True(Noting(tips, () => int.Parse(InitApp.Current_Layer) >= 2));
        F();
        string L(int i) => Text(flow.Live[i]);
        Assert.Equal(Loc("Is_the_heating"), tips[0]);
        Assert.Equal((InitApp.Current_Tem + "°C", "210°C", "100%", "30mm/s", InitApp.Current_Layer, "20.00", "0%"), (L(1), L(2), L(3), L(4), L(5), L(6), L(7)));
        // Printed bytes in K to two decimals, rounded as RoundToInt(value x 100) / 100.
        float done = Mathf.RoundToInt(float.Parse(InitApp.Printed_Data) / 1024 * 100) / 100f;
        Assert.Equal(done + "K/478.12K", L(0)); // of 489600 bytes (rounded half to even)
        Assert.Equal(done / 478.12f, V(flow.Live[9]), 3);
        // L(12) is the last time label, shown as hh:mm:ss and still under ten minutes.
        Assert.Matches("^00:0[0-9]:[0-5][0-9]$", L(12));

        GameObject menu = Go("OperationPrinting_Menu_Sprite", R, false);
        menu.AddComponent<MenuMove>();
        GameObject open = Button<GoTO>("Printing_Operating_Button", flow.Printing, menu);
        // Opens the menu, presses one of its buttons, and waits for done with the tip closed. The
        // menu must have closed afterwards.
        void Operate(string button, Func<bool> done)
        {
            Click(open);
            Assert.True(menu.activeSelf);
            Click(Button<MenuMove>(button, menu, menu));
            Assert.True(Noting(tips, done));
            Assert.False(menu.activeSelf);
        }
        Operate("OperationPrinting_Pause_Button", () => InitApp.Print_Status == "2" && InitApp.PausePrintOrResumePrint); // the status beat may come before the reply the screen handles
        Assert.Equal((2, true, Loc("Pause_printing")), (printer.State, InitApp.PausePrintOrResumePrint, tips.Last()));
        Operate("OperationPrinting_Reestart_Button", () => InitApp.Print_Status == "1" && !InitApp.PausePrintOrResumePrint);
        Assert.Equal((1, false, Loc("To_continue_printing")), (printer.State, InitApp.PausePrintOrResumePrint, tips.Last()));

        Click(Button<GoTO>("Printing_Back_Button", flow.Printing)); // back to the model and print it again: busy
        // Back from the printing panel lands on the print panel, now the top of AndroidBack.Stack.
        Assert.Same(flow.Panel.Panel, AndroidBack.Stack.Last());
        Click(flow.Panel.PrintButton);
        Until(() => flow.Confirm.activeSelf);
        Click(flow.PrintButton);
        Wait(() => flow.Status[4].activeSelf);
        Assert.Equal(Loc("The_printer_is_busy"), Text(flow.Status[4]));
        Wait(() => !flow.Tip.activeSelf); // the message closes after 3 s

        Click(Button<GoTO>("PrintMain_Printing_Button", flow.Confirm, flow.Printing)); // the status straight from the menu
        // Cancelling clears Printing and sets cel_print, and the printer's state drops to 0.
        Operate("OperationPrinting_Cancel_Button", () => !InitApp.Printing && InitApp.cel_print);
        Assert.Equal((0, Loc("Cancel_printing"), false, false), (printer.State, tips.Last(), flow.Printing.activeSelf, InitApp.DirectJoin));
        Assert.Same(flow.Confirm, AndroidBack.Stack.Last());
        // Only these three lines end in "Print:", and in this order, so each control was sent
        // exactly once.
        Assert.Equal(new[] { "PausePrint:", "ResumePrint:", "StopPrint:" }, Sent().Where(l => l.EndsWith("Print:")));
        Back(); // back to the model
    }

    /// Holds a button down (NGUI's OnPress true, then false) for the given simulated seconds.
    static void Hold(GameObject button, float seconds)
    {
        button.SendMessage("OnPress", true);
        // Thirty frames per simulated second: 0.6 s runs 18 frames and 0.1 s runs 3.
        EngineLoop.RunFrames((int)(seconds * 30));
        button.SendMessage("OnPress", false);
        F();
    }

    static GameObject[] IconButtons(GameObject parent, params string[] names) => names.Select(n =>
    {
        GameObject b = G<UIButton>(n, parent);
        // The sprite name is the button name without "_Button", e.g. "X+_Button" gives "X+".
        C<UISprite>("Icon", b).spriteName = n.Replace("_Button", "");
        C<UILabel>("Label", b);
        return b.AddComponent<DeBugBtn>().gameObject;
    }).ToArray();

    [Fact]
    public void D6_PrinterControlsSendTheirGCodeAndTheStatusComesBack()
    {
        Connect(true);
        var printer = StubServer.PrinterTable.Get("PH3D0002");
        // Both homing flags are cleared, so the jog buttons start disabled until XY is homed.
        InitApp.XYbtn_boo = InitApp.Zbtn_boo = false;
        GameObject macSet = Go("sjs_MacSet_Panel", R, false);
        GameObject[] status = Labels(macSet, 6);
        macSet.AddComponent<DataSynchronization>().GO = status;
        Click(Button<GoTO>("Main_MacSet_Button", R, macSet));
        // The first status reading shows 25 ℃ against a target of 0.
        Wait(() => Text(status[0]) == "25℃ / 0℃");
        void Slide(string panel, params float[] values) // a settings panel with its sliders, then closed
        {
            GameObject p = Go(panel, R, false);
            var go = values.SelectMany(v => new[] { G<UILabel>("Value", p), G<UISlider>("Slider", p) }).ToArray();
            p.AddComponent<ExtTemUp>().GO = go;
            Open(p);
            // Entries come in value, slider pairs, one pair per value, so the slider for value i
            // sits at 2i + 1.
            for (int i = 0; i < values.Length; i++) go[2 * i + 1].GetComponent<UISlider>().value = values[i];
            F();
            Back();
        }
        Slide("TemSlinder_Slider", 0.5f); // 180 + 0.5 * 80
        Slide("sjs_SpeedRatio_Panel", 0.5f); // 20 + 0.5 * 180
        Slide("sjs_MaterialFlow_Panel", 0.5f); // 10 + 0.5 * 190
        Slide("sjs_FanControls_Panel", 0.5f, 1f);
        Wait(() => Text(status[4]) == "50" && Text(status[2]) == "105");
        // Speed 110, flow 105, and fan 50 and 100, all from the sliders above.
        Assert.Equal(("110", "105", "50", "100"), (Text(status[1]), Text(status[2]), Text(status[4]), Text(status[5])));
        // Target 220 = 180 + 0.5 x 80.
        Assert.EndsWith("℃ / 220℃", Text(status[0]));

        GameObject floor = Go("sjs_Floor_height_Panel", R, false), offset = G<UILabel>("Floor_height_Value_Label", floor); // Z offset: hold "up", store it
        offset.AddComponent<RealTimeUp>();
        Open(floor);
        Hold(Button<DeBugBtn>("Floor_height_Up_Button", floor), 0.6f); // a step every 0.25 s
        Assert.Equal("0.3mm", Text(offset));
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE"); // a comma locale: the G-code keeps its point, the reply is read with it
        Click(Button<DeBugBtn>("Floor_height_Re_Zero_Button", floor));
        // Only the current culture is restored right away. The default thread culture stays
        // comma-based until the reply has been read below.
        System.Globalization.CultureInfo.CurrentCulture = culture;
        Back();
        Wait(() => Text(status[3]) == "0.3");
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;

        GameObject jog = Go("sjs_Mobile_debug_Panel", R, false); // jog: the XY buttons wait for XY homing
        GameObject[] moves = IconButtons(jog, "X+_Button", "X-_Button", "Y+_Button", "Y-_Button", "Z+_Button", "Z-_Button");
        jog.AddComponent<DisableButton>().GO = moves;
        GameObject home = Button<ActivationButton>("XY_Re_Zero_Button", jog, moves.Take(4).ToArray());
        home.AddComponent<DeBugBtn>();
        Open(jog);
        Assert.All(moves, b => Assert.False(On(b)));
        // The printer starts away from home, at 40, 30. G28 X0 Y0 brings it to 0, 0, so the final
        // position shows only the jogs.
        lock (printer) (printer.X, printer.Y) = (40, 30);
        Click(home);
        // Holding home briefly enables the four XY buttons but not the Z ones.
        Hold(home, 0.1f);
        Assert.True(On(moves[0]) && !On(moves[4]));
        Hold(moves[0], 0.4f); // X+ twice, 3 mm each
        Hold(moves[3], 0.1f); // Y- once
        // Two X+ steps of 3 give 6 and one Y- gives -3. Each jog is wrapped in G91 and G90, so the
        // printer ends in absolute mode.
        Wait(() => printer.X == 6 && printer.Y == -3 && !printer.Relative);
        Back();

        GameObject extrude = Go("sjs_Extrusion_debug_Panel", R, false), heat = C<UISprite>("Icon", Go("Heat_Button", extrude)).transform.parent.gameObject; // feed when hot
        GameObject[] feed = IconButtons(extrude, "Return_wire_Button", "Ext_Button", "Lower_Tem_Button", "Warming_Button");
        // ActivationButton's GO holds the four feed buttons, then Cold, then the inactive Hot at
        // index 5.
        heat.AddComponent<ActivationButton>().GO = feed.Append(Go("Cold", extrude)).Append(Go("Hot", extrude, false)).ToArray();
        GameObject[] tem = { G<UISprite>("Tem_Icon", extrude), G<UILabel>("Tem_Now", extrude), G<UILabel>("Tem_Set", extrude, false) };
        tem[0].GetComponent<UISprite>().spriteName = "Heating_Tem";
        GameObject shown = Button<ButtonChange>("Tem_Button", extrude, tem);
        Open(extrude);
        // Feeding waits until the nozzle is above 180 and the extrude button is enabled.
        Wait(() => int.Parse(InitApp.Current_Tem) > 180 && On(feed[1]));
        Assert.Equal(("Ext2", true, "hot_Tem"), (feed[1].transform.GetChild(0).GetComponent<UISprite>().spriteName, heat.GetComponent<ActivationButton>().GO[5].activeSelf, tem[0].GetComponent<UISprite>().spriteName));
        Click(shown); // now and set temperature
        F();
        Assert.Equal((false, InitApp.Current_Tem + "/220℃"), (tem[1].activeSelf, Text(tem[2])));
        Hold(feed[1], 0.1f);
        Hold(feed[0], 0.1f);
        Click(feed[3]); // a degree warmer
        Wait(() => InitApp.Target_Tem == "221");
        Click(heat); // heating off
        Wait(() => !InitApp.OrHot && InitApp.Target_Tem == "0" && !On(feed[3]));
        // The full command order. M104 sets nozzle temperature, M105 asks for it, M220 sets speed,
        // M221 flow and M106 the fan. M206 then M500 store the Z offset, G28 homes, and G92 E0
        // resets the extruder around each 1 mm feed or retract.
        Assert.Equal(new[] { "M254 T1", "M104 T0 S220", "M105", "M220 S110", "M254 T2", "M221 S105", "M254 T3", "M106 50 100",
            "M206 Z0.30", "M500", "G28 Z0", "M254 T1", "G28 X0 Y0", "G91", "G0 F750 X3 Y0 Z0", "G90", "G91", "G0 F750 X3 Y0 Z0", "G90",
            "G91", "G0 F750 X0 Y-3 Z0", "G90", "G92 E0", "G1 F250 E1", "G92 E0", "G92 E0", "G1 F250 E-1", "G92 E0", "M104 T0 S221", "M104 T0 S0" },
            Sent().Where(l => l.StartsWith("APPTo3D:")).Select(l => l.Substring(8)));
    }

    [Fact]
    public void D7_CameraSnapshotsComeFromThePrinterUntilClosed()
    {
        Connect(true);
        (InitApp.ShowPhoto_Msg, InitApp.Has_Camera) = ("", true); // as the printer list says of PH3D0002
        GameObject macSet = Go("sjs_MacSet_Panel", R, false), camera = Go("Camera_Button", macSet, false), view = Go("Tip_Camera_Panel", R, false);
        GameObject photo = G<UITexture>("Tip_CameratImg_bg_Sprite", view);
        Go("Background", macSet);
        // Three CameraBtn components: the page shows the camera button, the button opens the view,
        // and the photo closes it.
        macSet.AddComponent<CameraBtn>().GO = new[] { camera };
        photo.AddComponent<CameraBtn>().GO = new[] { photo };
        camera.AddComponent<CameraBtn>().GO = new[] { view };
        Open(macSet);
        Assert.True(camera.activeSelf);
        Click(camera);
        Wait(() => photo.GetComponent<UITexture>().mainTexture != null && InitApp.ShowPhoto_Msg != "");
        // The printer replies with a JSON url under the file host, naming its own serial.
        Assert.Equal("{\"url\":\"" + Host + "photo_PH3D0002.png\"}", InitApp.ShowPhoto_Msg);
        Assert.Equal(100, photo.GetComponent<UITexture>().mainTexture.width);
        Texture first = photo.GetComponent<UITexture>().mainTexture;
        Wait(() => Sent().Count(l => l == "APPTo3D:TakePhoto:") == 2); // a new snapshot every few seconds
        Wait(() => photo.GetComponent<UITexture>().mainTexture != first);
        F();
        // Unity's == treats a destroyed texture as null, so this checks that the old snapshot was
        // destroyed.
        Assert.True(first == null); // the one it replaced is released
        Click(photo);
        Wait(() => !view.activeSelf);
        Assert.Same(macSet, AndroidBack.Stack.Last());
        // Two hundred frames with the view closed must not send another TakePhoto.
        EngineLoop.RunFrames(200);
        Assert.Equal(2, Sent().Count(l => l == "APPTo3D:TakePhoto:")); // closed: no more requests
        Back();
        InitApp.Has_Camera = false; // a printer without a camera: no button
        Open(macSet);
        Assert.False(camera.activeSelf);
    }
}
