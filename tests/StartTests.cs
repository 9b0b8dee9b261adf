/*
 * Checks AndroidBack's panel stack: opening a panel hides the one beneath it, but the wait tip
 * dialog leaves it shown. BackScene reshows the previous panel, and BackSceneTo unwinds to a named
 * panel.
 */
using UnityEngine;
using Xunit;

public class StartTests : AppTest
{
    [Fact]
    public void ScreenOpenedOverAnotherHidesItAndBackShowsItAgainButATipDialogLeavesItShown()
    {
        GameObject main = Scene.Make("cjh_Main_Panel", null, false);
        GameObject list = Scene.Make("list", null, false);
        GameObject info = Scene.Make("info", null, false);
        GameObject wait = Scene.Make("sjs_Tip_Wait_Panel", null, false);
        AndroidBack.nextScene(main);
        AndroidBack.nextScene(list);
        Assert.False(main.activeSelf);
        AndroidBack.nextScene(wait);
        Assert.True(list.activeSelf && wait.activeSelf);
        NGUITools.SetActiveSelf(wait, false); // closed directly, as the code closes its loading dialog
        // The list panel must still be hidden even though the wait dialog was opened after it.
        AndroidBack.nextScene(info);
        Assert.False(list.activeSelf);
        AndroidBack.BackScene();
        Assert.True(list.activeSelf && !info.activeSelf);
        AndroidBack.nextScene(info);
        AndroidBack.nextScene(wait);
        // Going back from the tip dialog closes it and leaves info shown.
        AndroidBack.BackScene();
        Assert.True(info.activeSelf && !wait.activeSelf);
        AndroidBack.BackSceneTo("cjh_Main_Panel");
        Assert.False(list.activeSelf || info.activeSelf);
        Assert.True(main.activeSelf);
        // Only the main panel remains on the stack after unwinding.
        Assert.Single(AndroidBack.Stack);
    }
}
