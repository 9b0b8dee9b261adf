using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 界面栈：打开的界面依次压栈，返回键关闭栈顶界面并回到下面的界面
/// </summary>
public class AndroidBack
{
    public static List<GameObject> Stack = new List<GameObject>();

    //打开界面并压栈；隐藏栈顶界面，提示框(_Tip_)除外：其下的界面继续显示
    public static void nextScene(GameObject go)
    {
        popClosed();
        if (Stack.Count > 0 && Stack[Stack.Count - 1] == go)
        {
            NGUITools.SetActive(go, true);
            return;
        }
        if (Stack.Count > 0 && !go.name.Contains("_Tip_"))
        {
            NGUITools.SetActive(Stack[Stack.Count - 1], false);
        }
        Stack.Add(go);
        NGUITools.SetActive(go, true);
    }

    //关闭栈顶界面，重新显示下面的界面
    public static void BackScene()
    {
        popClosed();
        if (Stack.Count <= 1)
        {
            return;
        }
        GameObject top = Stack[Stack.Count - 1];
        Stack.RemoveAt(Stack.Count - 1);
        NGUITools.SetActive(top, false);
        NGUITools.SetActive(Stack[Stack.Count - 1], true);
    }

    //去掉栈顶已被直接关闭(SetActiveSelf false)的界面，如加载提示框
    static void popClosed()
    {
        while (Stack.Count > 1 && !Stack[Stack.Count - 1].activeSelf)
        {
            Stack.RemoveAt(Stack.Count - 1);
        }
    }

    //一直返回到指定名称的界面
    public static void BackSceneTo(string name)
    {
        while (Stack.Count > 1 && Stack[Stack.Count - 1].name != name)
        {
            BackScene();
        }
    }

    //压栈但不打开
    public static void Addthis(GameObject go)
    {
        if (Stack.Count == 0 || Stack[Stack.Count - 1] != go)
        {
            Stack.Add(go);
        }
    }

    public static void clean()
    {
        Stack.Clear();
    }

    //注册返回按钮
    public static void Onst(GameObject backButton)
    {
        UIEventListener.Get(backButton).onClick = delegate(GameObject go) { BackScene(); };
    }
}
