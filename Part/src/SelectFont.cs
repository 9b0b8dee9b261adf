/*
 * Drives a font picker. Each time it is enabled it fetches font data and rebuilds the grid of font
 * items when the server's last_time changes. Clicks either apply a font to the shared FontPrefab
 * or open a download confirmation. printId tracks the font id handed on when printing or moving to
 * text alignment. Downloads run as coroutines, at most three at once, and save bundles under
 * persistentDataPath/Font before loading them into FontPrefab. Type "1" fonts are applied only
 * when the input text starts with a Latin letter; otherwise the default font (id 30 or 31) is
 * used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
public class SelectFont : MonoBehaviour {
    public GameObject Grid;
    public GameObject TextInput;
    public GameObject printBtn;
    public GameObject fontItem;
    public GameObject TextPanel;
    private GetJsonData getJson;
    public GameObject ConfirmDown;
    public GameObject[] Default;
    public GameObject lineSprite;
    public Font[] Font;
    public GameObject FontPrefab;
    private Font loadFont;
    /// <summary>
    /// Ids whose download is still running; select skips loading these so a half-written bundle
    /// file is never opened.
    /// </summary>
    private List<string> downLoadList;
    /// <summary>
    /// Holds the "type" value of the last clicked item as a string; print compares it with "1" to
    /// decide whether the chosen font applies.
    /// </summary>
    string IsEnglish = "0";
    private string printId;
    private string defaultId;
    /// <summary>
    /// Number of downloads in flight, raised in downLoad and lowered in downLoadFont on both
    /// success and error.
    /// </summary>
    private int downLoadNum;
    public int inputTextNum = 10;

    public GameObject inputLabel;
    public GameObject NextLabel;//..未选主题切到下个界面的label
    public GameObject TextAlign;//文字对齐
    void Awake()
    {
        downLoadList = new List<string>();
        getJson = new GetJsonData();
        UIEventListener.Get(printBtn).onClick = print;
        UIEventListener.Get(NextLabel).onClick = next;
    }

    void OnEnable()
    {
        // Restarted on every enable, so the font request repeats each time the panel is shown.
        StartCoroutine(initData());
    }

    IEnumerator initData()
    {

        TextInput.GetComponent<UIInput>().characterLimit = inputTextNum;//输入框上限
        // A flag of 0 shows the print button and 1 shows the next label; any other value leaves
        // both as they were.
        if (LanralorPublic.rightLabelFlag == 0)
        {
            NGUITools.SetActive(printBtn, true);
            NGUITools.SetActive(NextLabel, false);
        }
        else if (LanralorPublic.rightLabelFlag == 1)
        {
            NGUITools.SetActive(printBtn, false);
            NGUITools.SetActive(NextLabel, true);
        }


        // Waits for the request so FontItemData and FontjsonList are filled before they are read.
        yield return StartCoroutine(getJson.getFontData());
        string lastTime = getJson.FontItemData["last_time"].ToString();
        // The list is rebuilt when the server's last_time differs from the stored one or the grid
        // is still empty (a fresh start). The new time is saved before the rebuild starts.
        if (PlayerPrefs.GetString("FontRefreshTime") != lastTime || Grid.transform.childCount == 0)
        {
            PlayerPrefs.SetString("FontRefreshTime", lastTime);
            // Destroy takes effect at the end of the frame, so childCount stays fixed and indexing
            // by i reaches every old child.
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                Destroy(Grid.transform.GetChild(i).gameObject);
            }
            setFont(getJson.FontjsonList);
        }

    }
    /// <summary>
    /// The default item is always added first: language "tw" uses Default[1], Font[1] and id 31,
    /// and any other language uses index 0 and id 30. Both defaultId and printId are reset to that
    /// id.
    /// </summary>
    void setFont(List<object> list)
    {
        GameObject defaultFont;
        if (LanralorPublic.languageFlag == "tw")
        {
            FontPrefab.GetComponent<UIFont>().dynamicFont = Font[1];
            defaultFont = NGUITools.AddChild(Grid, Default[1]);
            defaultFont.GetComponent<LoadData>().itemData.Add("id", "31");
            defaultId = "31";
            printId = "31";
        }
        else
        {
            FontPrefab.GetComponent<UIFont>().dynamicFont = Font[0];
            defaultFont = NGUITools.AddChild(Grid, Default[0]);
            defaultFont.GetComponent<LoadData>().itemData.Add("id", "30");
            defaultId = "30";
            printId = "30";
        }
        // An IsDownLoad key and type "0" make select treat the default item as an available font
        // that needs no Latin check.
        defaultFont.GetComponent<LoadData>().itemData.Add("IsDownLoad", "0");
        defaultFont.GetComponent<LoadData>().itemData.Add("type", "0");
        UIEventListener.Get(defaultFont).onClick = select;
        defaultFont.transform.GetChild(3).GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        defaultFont.GetComponent<UIToggle>().value = true;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject fontItems = NGUITools.AddChild(Grid, fontItem);
            fontItems.GetComponent<LoadData>().setFontList(list[i] as Dictionary<string, object>);
            UIEventListener.Get(fontItems).onClick = select;
        }
        NGUITools.SetActive(lineSprite, true);
        // The line grows 80 units per server item, e.g. 5 items give 400; the default item is not
        // counted.
        lineSprite.GetComponent<UISprite>().height = 80 * list.Count;
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// An item whose data has an IsDownLoad key is treated as available locally; an item without it
    /// opens the ConfirmDown panel instead.
    /// </summary>
    void select(GameObject Btn)
    {
        Dictionary<string, object> itemdata = Btn.GetComponent<LoadData>().itemData;
        IsEnglish = Btn.GetComponent<LoadData>().itemData["type"].ToString();
        // Only the first character of the current input matters here, see isEnglish.
        bool startsLatin = isEnglish(TextInput.GetComponent<UIInput>().value);
        if (itemdata.ContainsKey("IsDownLoad"))
        {
            string id = Btn.GetComponent<LoadData>().itemData["id"].ToString();

            {
                // For type "0", printId always becomes the clicked id. Ids 30 and 31 swap in the
                // built-in Font entries, and other ids load their bundle from disk.
                if (IsEnglish == "0")
                {
                    printId = id;
                    if (id == "30" || id == "31")
                    {
                        if (id == "30")
                        {
                            FontPrefab.GetComponent<UIFont>().dynamicFont = Font[0];
                        }
                        else if (id == "31")
                        {
                            FontPrefab.GetComponent<UIFont>().dynamicFont = Font[1];
                        }
                    }
                    else
                    {
                        // While this id is still downloading, the font is left unchanged;
                        // downLoadFont applies it when the file is written.
                        if (!downLoadList.Contains(id))
                        {
                            string fontPath = "file:///" + Application.persistentDataPath + "/Font/" + id + ".assetbundle";
                            StartCoroutine(getLoalFont(fontPath));
                        }
                    }
                }
                else if (IsEnglish == "1")
                {
                    // For type "1" with non-Latin or empty text, the default font and defaultId
                    // are used instead of the clicked one.
                    if (!startsLatin)
                    {
                        if (defaultId == "30")
                        {
                            FontPrefab.GetComponent<UIFont>().dynamicFont = Font[0];
                        }
                        else if (defaultId == "31")
                        {
                            FontPrefab.GetComponent<UIFont>().dynamicFont = Font[1];
                        }
                        printId = defaultId;
                    }
                    else
                    {
                        if (!downLoadList.Contains(id))
                        {
                            string fontPath = "file:///" + Application.persistentDataPath + "/Font/" + id + ".assetbundle";
                            StartCoroutine(getLoalFont(fontPath));
                        }
                        printId = id;
                    }
                }
            }
        }
        else
        {
            AndroidBack.nextScene(ConfirmDown);
            ConfirmDown.GetComponent<ConfirmDown>().InitData(itemdata, Btn);
        }
    }

    public void downLoad(string id, string fontPath, GameObject progress, GameObject Btn)
    {
        // Calls made while three downloads are running are dropped without any feedback.
        if (downLoadNum < 3)
        {
            downLoadNum++;
            StartCoroutine(downLoadFont(id, fontPath, progress, Btn));
        }

    }

    IEnumerator downLoadFont(string id, string url, GameObject progressPar, GameObject itemObj)
    {
        // The id is registered before the request starts so select will not try to load the file
        // mid-download.
        downLoadList.Add(id);
        WWW www = new WWW(url);
        while (!www.isDone)
        {   //DownLoad
            NGUITools.SetActive(progressPar, true);
            progressPar.GetComponent<UISlider>().value = www.progress;
            yield return 0;
        }
        yield return www;
        // On error the progress bar is hidden, the slot is freed and the id is released; no file
        // is written and no IsDownLoad key is added.
        if (www.error != null)
        {
            NGUITools.SetActive(progressPar, false);
            downLoadNum--;
            downLoadList.Remove(id);
            yield break;
        }
        byte[] bytes = www.bytes;
        int size = bytes.Length;

        FileTool file = new FileTool();
        file.CreateModelFile(Application.persistentDataPath + "/Font/", id + ".assetbundle", bytes, size);
        NGUITools.SetActive(progressPar, false);
        // Adding IsDownLoad makes later clicks on this item take the local-load path; the white
        // tint marks it as available.
        itemObj.GetComponent<LoadData>().itemData.Add("IsDownLoad", "0");
        itemObj.GetComponentInChildren<UITexture>().color = new Color32(255, 255, 255, 255);
        downLoadNum--;
        downLoadList.Remove(id);
        // The new font is applied right away, following the same type and Latin-text rules as
        // select.
        if (itemObj.GetComponent<LoadData>().itemData["type"].ToString() == "0")
        {
            string fontPath = "file:///" + Application.persistentDataPath + "/Font/" + id + ".assetbundle";
            StartCoroutine(getLoalFont(fontPath));
            printId = id;
        }
        else
        {
            bool startsLatin = isEnglish(TextInput.GetComponent<UIInput>().value);
            if (!startsLatin)
            {
                if (defaultId == "30")
                {
                    FontPrefab.GetComponent<UIFont>().dynamicFont = Font[0];
                }
                else if (defaultId == "31")
                {
                    FontPrefab.GetComponent<UIFont>().dynamicFont = Font[1];
                }
                printId = defaultId;
            }
            else
            {
                string fontPath = "file:///" + Application.persistentDataPath + "/Font/" + id + ".assetbundle";
                StartCoroutine(getLoalFont(fontPath));
                printId = id;
            }
        }
    }
    IEnumerator getLoalFont(string fontPath)
    {
        // loadFont is a shared field, so it is read only after loadLocalFont has finished.
        yield return StartCoroutine(loadLocalFont(fontPath));
        FontPrefab.GetComponent<UIFont>().dynamicFont = loadFont;
    }
    IEnumerator loadLocalFont(string url)
    {
        WWW asset = new WWW(url);
        yield return asset;
        AssetBundle bundle = asset.assetBundle;
        loadFont = bundle.mainAsset as Font;
        // Unload(false) releases the bundle but keeps the loaded Font object, so the prefab can
        // keep using it.
        bundle.Unload(false);
    }

    void print(GameObject Btn)
    {
        // With text present, the panel at static_GO[1] opens and CreateText gets the text, printId
        // and the font flag; with empty text the "Enter_Text" prompt at static_GO[0] is shown.
        if (TextInput.GetComponent<UIInput>().value.Length > 0)
        {
            LanralorPublic.loadDataFlag = false;
            LanralorPublic.loadData_String = "Generate";
            AndroidBack.nextScene(Lanralor.static_GO[1]);
            NGUITools.SetActiveSelf(TextPanel, true);
            bool useChosenFont = false;
            // True only for a type "1" font with Latin-leading text; type "0" fonts always pass
            // false.
            if (IsEnglish == "1" && isEnglish(TextInput.GetComponent<UIInput>().value))
            {
                useChosenFont = true;
            }
            else
            {
                useChosenFont = false;
            }
            TextPanel.GetComponent<CreateText>().init(TextInput.GetComponent<UIInput>().value, printId, useChosenFont);
        }
        else
        {
            LanralorPublic.prompt_flag = true;
            LanralorPublic.prompt_string = "Enter_Text";
            AndroidBack.nextScene(Lanralor.static_GO[0]);
        }


    }

    void next(GameObject Btn)
    {
        if (TextInput.GetComponent<UIInput>().value.Length > 0)
        {
            // printId must be a numeric string such as "30", or int.Parse throws.
            TextAlign.GetComponent<TextAlignment>().InitData(TextInput.GetComponent<UIInput>().value, int.Parse(printId));
            AndroidBack.nextScene(TextAlign);
        }
        else
        {
            LanralorPublic.prompt_flag = true;
            LanralorPublic.prompt_string = "Enter_Text";
            AndroidBack.nextScene(Lanralor.static_GO[0]);
        }

    }

    /// <summary>
    /// Only the first character is tested. "Hello" gives true; "你好" gives false; "1abc" and ""
    /// match neither pattern and keep the default false.
    /// </summary>
    bool isEnglish(string text)
    {
        bool flag = false;

        Regex chineseRegex = new Regex(@"^[^\x00-\xff]");
        Regex latinRegex = new Regex(@"^[a-zA-Z]");
        if (latinRegex.IsMatch(text))
        {
            flag = true;
        }
        else if (chineseRegex.IsMatch(text))
        {
            flag = false;
        }

        return flag;
    }
}
