// The host's part of the start: Unity would load the scene; here the objects that the start
// classes index are built by hand (names as the code looks them up), then the start components
// are added. Panels are plain inactive GameObjects under the UI root.
using System.IO;
using UnityEngine;

public static class Scene
{
    public static GameObject Root;

    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static Font LoadFont(string name, string file)
    {
        Font font = new Font(name);
        if (File.Exists(file)) font.fontData = File.ReadAllBytes(file);
        return font;
    }

    /// Builds the UI root with InitApp's GameOb array, the prompt and loading panels' PromptString, Lanralor
    /// (those two panels), and adds InitApp (its Awake runs here).
    public static InitApp Build(string version)
    {
        Root = Make("UI Root");
        GameObject holder = Make("InitApp", Root, false);
        GameObject[] gameOb = new GameObject[40];
        for (int i = 0; i < gameOb.Length; i++) gameOb[i] = Make("GameOb_" + i, Root, false);
        gameOb[0].name = "sjs_Tip_Wait_Panel";
        gameOb[1].name = "sjs_Tip_timer_Panel";
        gameOb[12].name = "garvevik_Tip_LoadData_Panel";
        gameOb[13].name = "garvevik_Tip_timer_Panel";
        gameOb[15].name = "sjs_Tip_Apppop_Panel";
        gameOb[31].name = "sjs_Sure_Code_Panel";
        gameOb[32].name = "sjs_Tip_Esc_Code_Panel";
        gameOb[38].name = "sjs_Tip_PrintLoad_Panel";
        Add<UILabel>(gameOb[14]).text = version;
        gameOb[14].SetActive(true);
        gameOb[18].name = "ButtonBack";
        Add<UIFont>(gameOb[33]);
        Add<UITexture>(gameOb[35]);
        Add<UITexture>(gameOb[36]);
        PromptString loading = Add<PromptString>(gameOb[12]);
        loading.GO = new[] { Part<UILabel>(gameOb[12], "Tip_LoadData_Label").gameObject };
        loading.backSprite = Make("Tip_LoadData_Back_Sprite", gameOb[12]);
        Add<PromptString>(gameOb[13]).GO = new[] { Part<UISprite>(gameOb[13], "Tip_timer_Sprite").gameObject, Part<UILabel>(gameOb[13], "Tip_timer_Label").gameObject };
        GameObject lanralor = Make("Lanralor", Root, false);
        Add<Lanralor>(lanralor).GO = new[] { gameOb[13], gameOb[12], Make("Lanralor_Init_Panel", Root, false) };
        lanralor.SetActive(true);
        InitApp initApp = holder.AddComponent<InitApp>();
        initApp.GameOb = gameOb;
        string fonts = "/usr/share/fonts/truetype/dejavu/";
        initApp.Font = new Font[] { LoadFont("DejaVuSans", fonts + "DejaVuSans.ttf"), LoadFont("DejaVuSansCondensed", fonts + "DejaVuSansCondensed.ttf") };
        holder.SetActive(true);
        return initApp;
    }

    /// <summary>Adds the class of this name from the part that holds T (002 and 001 each have a RefreshData,
    /// a TipLabelChange) and sets its GO array.</summary>
    public static Component AddOf<T>(GameObject go, string name, GameObject[] gos)
    {
        Component c = go.AddComponent(typeof(T).Assembly.GetType(name));
        c.GetType().GetField("GO").SetValue(c, gos);
        return c;
    }

    /// <summary>A child GameObject holding component T (a button, label or input of a panel).</summary>
    public static T Part<T>(GameObject panel, string name) where T : Component => Add<T>(Make(name, panel));

    /// <summary>The whole start: Build, the tip panels' components, and the start classes on their objects
    /// (FirstStart's screens: first run, log in again, main, auto-login wait, socket, printer list).</summary>
    public static FirstStart Start(string version)
    {
        InitApp initApp = Build(version);
        GameObject[] gameOb = initApp.GameOb;
        AddOf<FirstStart>(gameOb[0], "TipLabelChange", new[] { Part<UIButton>(gameOb[0], "Tip_Wait_Button").gameObject, Make("Tip_Wait_Sprite", gameOb[0]), Part<UILabel>(gameOb[0], "Tip_Wait_Label").gameObject });
        Add<TipTimer>(gameOb[1]).GO = new[] { Part<UISprite>(gameOb[1], "Tip_timer_Sprite").gameObject, Part<UILabel>(gameOb[1], "Tip_timer_Label").gameObject };
        Part<VerUp>(gameOb[15], "Tip_Apppop_Ok_Button");
        GameObject outLog = Make("sjs_Out_Log_Panel", Root, false), main = Make("cjh_Main_Panel", Root, false);
        Add<CleanArray>(outLog);
        Add<TheInitialLoad>(outLog).GO = new[] { Part<UILabel>(outLog, "Out_Log_User_Label").gameObject };
        Add<CleanArray>(main);
        gameOb[17] = outLog;
        GameObject socket = Make("ServerConnection", Root);
        Add<ServerConnection>(socket);
        Add<OverallError>(socket).GO = new[] { socket };
        Add<PublicMethods>(Make("PublicMethods", Root));
        GameObject simple = Make("SimplePublic", Root, false);
        Add<SimplePublic>(simple).GO = new[] { Make("Simple_Edit_Panel", Root), Make("Simple_Tool_Panel", Root), Make("Simple_Scale_Panel", Root, false), Make("Simple_Touch", Root, false) };
        simple.SetActive(true);
        GameObject list2 = Make("RefreshData", Root, false), list1 = Make("RefreshData", Root, false); // 002's and 001's pull-to-refresh lists
        AddOf<FirstStart>(list2, "RefreshData", new[] { Make("RefreshUp", list2, false), gameOb[13] });
        AddOf<Lanralor>(list1, "RefreshData", new[] { Make("Objects", list1, false), Make("RefreshDown", list1, false), Make("RefreshUp", list1, false) });
        list2.SetActive(true);
        list1.SetActive(true);
        GameObject welcome = Make("sjs_Welcome_Panel", Root, false), ad = Make("AD_Sprite", Make("Prefabs", Root, false));
        Add<UITexture>(ad);
        Add<LoadAdvertisement>(ad);
        Add<LoadAdvertisement>(welcome).GO = new[] { Part<UIGrid>(welcome, "Welcome_Ad_Grid").gameObject, ad };
        GameObject holder = Make("FirstStart", Root, false);
        FirstStart first = holder.AddComponent<FirstStart>();
        first.GO = new[] { welcome, outLog, main, Make("sjs_AutoLog_Panel", Root, false), socket, Make("sjs_PrintChoose_Panel", Root, false) };
        holder.SetActive(true);
        return first;
    }
}
