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

    /// Builds the UI root with InitApp's GameOb array and adds InitApp (its Awake runs here).
    public static InitApp Build(string version)
    {
        Root = Make("UI Root");
        GameObject holder = Make("InitApp", Root, false);
        GameObject[] gameOb = new GameObject[40];
        for (int i = 0; i < gameOb.Length; i++) gameOb[i] = Make("GameOb_" + i, Root, false);
        Add<UILabel>(gameOb[14]).text = version;
        gameOb[14].SetActive(true);
        gameOb[18].name = "ButtonBack";
        Add<UIFont>(gameOb[33]);
        Add<UITexture>(gameOb[35]);
        Add<UITexture>(gameOb[36]);
        InitApp initApp = holder.AddComponent<InitApp>();
        initApp.GameOb = gameOb;
        string fonts = "/usr/share/fonts/truetype/dejavu/";
        initApp.Font = new Font[] { LoadFont("DejaVuSans", fonts + "DejaVuSans.ttf"), LoadFont("DejaVuSansCondensed", fonts + "DejaVuSansCondensed.ttf") };
        holder.SetActive(true);
        return initApp;
    }
}
