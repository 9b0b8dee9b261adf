using UnityEngine;
using Xunit;

public class StartTests : AppTest
{
    [Fact]
    public void SavedLanguageIsRestoredOnStart()
    {
        PlayerPrefs.SetString("languageFlag", "tw");
        Scene.Build("2.0.0");
        EngineLoop.Frame();
        Assert.Equal("tw", LanralorPublic.languageFlag);
        Assert.Equal("繁體中文", LanralorPublic.SysLanguage);
        Assert.Equal("繁體中文", Localization.language);
        Assert.Same(InitApp.static_Font[1], InitApp.static_GameOb[33].GetComponent<UIFont>().dynamicFont);
        Assert.Equal("2.0.0", InitApp.VerId);
    }

    [Fact]
    public void ScreenStackOpensClosesAndReturnsToANamedPanel()
    {
        GameObject main = Scene.Make("cjh_Main_Panel", null, false);
        GameObject list = Scene.Make("list", null, false);
        GameObject info = Scene.Make("info", null, false);
        AndroidBack.nextScene(main);
        AndroidBack.nextScene(list);
        AndroidBack.nextScene(info);
        Assert.True(main.activeSelf && list.activeSelf && info.activeSelf);
        AndroidBack.BackScene();
        Assert.False(info.activeSelf);
        Assert.True(list.activeSelf);
        AndroidBack.nextScene(info);
        AndroidBack.BackSceneTo("cjh_Main_Panel");
        Assert.False(list.activeSelf || info.activeSelf);
        Assert.Single(AndroidBack.Stack);
        AndroidBack.BackScene();
        Assert.True(main.activeSelf);
    }

    [Fact]
    public void BackKeyClosesTheTopPanel()
    {
        Scene.Build("2.0.0");
        InitApp.SetupMode = "";
        GameObject main = Scene.Make("cjh_Main_Panel", null, false);
        GameObject tip = Scene.Make("tip", null, false);
        AndroidBack.nextScene(main);
        AndroidBack.nextScene(tip);
        Input.PressKey(KeyCode.Escape);
        EngineLoop.RunFrames(3);
        Assert.False(tip.activeSelf);
        Assert.True(main.activeSelf);
    }
}
