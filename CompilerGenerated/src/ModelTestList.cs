/*
 * Fetches paged model lists from the "app/models" endpoint, filtered by a status sent as
 * is_for_app, and stacks them as rows under GO[0]. Three buttons set testFlag to 0, 1 or 2, clear
 * the layout counters with resetPar, reset the scroll panel and request page 1. OnEnable does the
 * same for status 0 unless LanralorPublic.ModelTestDestroy is set, which it clears instead.
 * getTestData parses the JSON reply and hands the product list to setTestData, which places rows
 * by running height and then gives RefreshData a computed scroll limit. refresh stores refreshFlag
 * (1 reloads, 2 appends), which the clearing step and closeRefPanel read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
[System.Serializable]
public class ModelTestList : UnityEngine.MonoBehaviour {
public UnityEngine.GameObject[] GO;
/// <summary>
/// Y position of the most recently placed row; it starts at 400 and drops by each row's height plus
/// a 20 gap.
/// </summary>
private int itemHeigth;
private int itemCount;
/// <summary>
/// Height of the previously placed row, subtracted when the next row is positioned.
/// </summary>
private int testItemHeight;
private int page;
private int page_count;
/// <summary>
/// Counts attachment lines: a multi-attachment item adds its attachment count and a single item
/// adds 1. It feeds the scroll limit and grows across load-more pages until resetPar.
/// </summary>
private int Comment_count;
/// <summary>
/// 0 when idle, 1 during a pull-down reload, 2 during a load-more.
/// </summary>
private int refreshFlag;
/// <summary>
/// Sent as is_for_app. The buttons set 0, 1 or 2, and OnEnable sets 0.
/// </summary>
private int testFlag;
/// <summary>
/// Set by the buttons so that the next reply removes the rows of the previous status.
/// </summary>
private bool switchFlag;
private int testTwoItemHeight;
private int testOneItemHeight;
public ModelTestList() {
itemHeigth = 400;
}
public void Awake() {
UIEventListener.Get(GO[4]).onClick = NoMark;
UIEventListener.Get(GO[5]).onClick = Normal;
UIEventListener.Get(GO[1]).onClick = NoNormal;
UIEventListener.Get(GO[6]).onClick = more;
}
public void OnEnable() {
// When ModelTestDestroy is set, the existing rows are kept because OnDisable skipped destroying
// them. The flag is cleared so the next enable reloads.
if (!LanralorPublic.ModelTestDestroy) {
switchFlag = false;
testFlag = 0;
GO[10].GetComponent<UILabel>().text = "待测试模型";
this.resetPar();
this.initData();
}
else
LanralorPublic.ModelTestDestroy = false;
}
public void more(UnityEngine.GameObject button) {
NGUITools.SetActiveSelf(GO[7], true);
}
public void NoMark(UnityEngine.GameObject button) {
// Counters and scroll position are reset before the request, so the first new row lands at 400
// with the panel at the top.
this.resetPar();
NGUITools.SetActiveSelf(GO[7], false);
resetScroll();
testFlag = 0;
switchFlag = true;
GO[10].GetComponent<UILabel>().text = "待测试模型";
StartCoroutine(this.getTestData(InitApp.Model_account + "app/models", 10, 1));
}
public void NoNormal(UnityEngine.GameObject button) {
this.resetPar();
NGUITools.SetActiveSelf(GO[7], false);
resetScroll();
testFlag = 2;
switchFlag = true;
GO[10].GetComponent<UILabel>().text = "未通过模型";
StartCoroutine(this.getTestData(InitApp.Model_account + "app/models", 10, 1));
}
public void Normal(UnityEngine.GameObject button) {
this.resetPar();
NGUITools.SetActiveSelf(GO[7], false);
resetScroll();
testFlag = 1;
switchFlag = true;
GO[10].GetComponent<UILabel>().text = "已通过模型";
StartCoroutine(this.getTestData(InitApp.Model_account + "app/models", 10, 1));
}
public void initData() {
StartCoroutine(this.getTestData(InitApp.Model_account + "app/models", 10, 1));
}
public System.Collections.IEnumerator getTestData(string _Url, int page_size, int page_num) {
    // Stored before the request so that setTestData and resetScroll can use the page number that
    // was asked for.
    this.page = page_num;
    UnityEngine.WWWForm Form = new UnityEngine.WWWForm();
    Form.AddField("is_for_app", testFlag);
    Form.AddField("page_size", page_size);
    Form.AddField("page", page_num);
    Form.AddField("country", LanralorPublic.languageFlag);
    Form.AddField("is_test_app", 1);
    UnityEngine.WWW www = new UnityEngine.WWW(_Url,Form);
    yield return www;
    if (www.error != null) {
        LanralorPublic.loadbackFlag = true;
        LanralorPublic.loadDataFlag = false;
        LanralorPublic.loadData_String = "Request_an_error_return";
        yield break;
    }
    Dictionary<string, object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
    www.Dispose();
    Dictionary<string, object> page = ru["page"] as Dictionary<string, object>;
    page_count = System.Convert.ToInt32(page["page_count"]);
    List<object> modelList = ru["product"] as List<object>;
    // Object.Destroy is deferred to the end of the frame, so childCount stays fixed during the
    // loop and every old row is removed.
    if (refreshFlag == 1 || switchFlag == true) {
        for (int i = 0;GO[0].transform.childCount > i;i++) {
            UnityEngine.Object.Destroy(GO[0].transform.GetChild(i).gameObject);
        }
        switchFlag = false;
    }
    if (modelList.Count > 0) {
        setTestData(modelList);
    }
    else if (refreshFlag == 2) {
        // A load-more past the last page keeps the rows shown.
        closeRefPanel();
    }
    else {
        // An empty page adds a placeholder row instead.
        UnityEngine.GameObject NoDataItem = NGUITools.AddChild(GO[0],GO[9]);
        NoDataItem.transform.localPosition = new UnityEngine.Vector3(0,-80,0);
        closeRefPanel();
    }
}
/// <summary>
/// Multi-attachment items get a header row (GO[12]) plus one line per attachment (GO[13]) at y -284
/// - 90j. With 3 attachments the lines sit at -284, -374 and -464, and the block height is 285 +
/// 3*90 = 555. Other items get a single row (GO[11]) 375 high. The first row sits at 400, and each
/// later row is placed the previous row's height plus 20 lower: a single row at 400 puts the next
/// one at 5.
/// </summary>
public void setTestData(System.Collections.Generic.List<object> modelList) {
    for (int i = 0;modelList.Count > i;i++){
        Dictionary<string, object> printData = modelList[i] as Dictionary<string, object>;
        List<object> Attachment = printData["attachment"] as List<object>;
        if (Attachment.Count > 1) {
            Comment_count = Comment_count + Attachment.Count;
            UnityEngine.GameObject TestItem_Two = NGUITools.AddChild(GO[0],GO[12]);
            string Productname = (string)printData["name"];
            // Names longer than 8 characters are cut to 8 and followed by "...".
            if (Productname.Length > 8) {
                Productname = Productname.Substring(0,8) + "...";
            }
            SetData setData = (SetData)TestItem_Two.GetComponent(typeof(SetData));
            setData.setTestTwoItem((string)printData["id"],(string)printData["image_110_110"],(string)printData["username"],Productname,Attachment.Count,(string)printData["like_count"],(string)printData["comment_count"],(string)printData["create_time"]);
            int j;
            for (j = 0;Attachment.Count > j;j++) {
                Dictionary<string, object> Attach = Attachment[j] as Dictionary<string, object>;
                UnityEngine.GameObject TestSeriesItem = NGUITools.AddChild(TestItem_Two,GO[13]);
                SetData setData_ = (SetData)TestSeriesItem.GetComponent(typeof(SetData));
                // Each line is titled with the shortened name plus a 1-based index, such as
                // "Name1" and "Name2".
                setData_.setTestSeriesItem((string)printData["id"],(string)Attach["image_60_60"],(string)Attach["stl"],(string)Attach["id"],(string)Attach["image_48_48"],Productname + (j + 1),(string)Attach["is_for_app"]);
                // Every line except the first shows its first child, which separates it from the
                // line above.
                if (j > 0) {
                    UnityEngine.GameObject Line = TestSeriesItem.transform.GetChild(0).gameObject;
                    NGUITools.SetActiveSelf(Line,true);
                }
                TestSeriesItem.transform.localPosition = new UnityEngine.Vector3(0,-284 - j * 90,0);
            }
            testTwoItemHeight = 285 + j * 90;
            if (itemCount == 0) {
                TestItem_Two.transform.localPosition = new UnityEngine.Vector3(0,400,0);
            }
            else {
                itemHeigth = itemHeigth - (testItemHeight + 20);
                TestItem_Two.transform.localPosition = new UnityEngine.Vector3(0,itemHeigth,0);
            }
            TestItem_Two.name = "testItemTwo";
            testItemHeight = testTwoItemHeight;
            itemCount = itemCount + 1;
        }
        else {
            Comment_count++;
            UnityEngine.GameObject TestItem_One = NGUITools.AddChild(GO[0],GO[11]);
            string Productname = (string)printData["name"];
            if (Productname.Length > 8) {
                Productname = Productname.Substring(0,8) + "...";
            }
            Attachment = printData["attachment"] as List<object>;
            // Attachment counts of 0 or 1 reach this branch, and element 0 is read.
            Dictionary<string, object> Attach = Attachment[0] as Dictionary<string, object>;
            SetData setData = (SetData)TestItem_One.GetComponent(typeof(SetData));
            setData.setTestOneItem((string)printData["id"],(string)Attach["image_60_60"],(string)Attach["stl"],(string)Attach["id"],(string)printData["image_110_110"],(string)printData["username"],Productname,(string)printData["attachmentsize"],(string)printData["like_count"],(string)printData["comment_count"],(string)printData["attachmentsize"],(string)printData["create_time"],(string)printData["is_for_app"]);
            testOneItemHeight = 375;
            if (itemCount == 0) {
                TestItem_One.transform.localPosition = new UnityEngine.Vector3(0,400,0);
            }
            else {
                itemHeigth = itemHeigth - (testItemHeight + 20);
                TestItem_One.transform.localPosition = new UnityEngine.Vector3(0,itemHeigth,0);
            }
            TestItem_One.name = "testItemOne";
            testItemHeight = testOneItemHeight;
            itemCount = itemCount + 1;
        }
    }
    closeRefPanel();
    int dragscrollMax;
    print ("======Comment_count====="+Comment_count);
    // Each item counts as 285 plus 90 per attachment line, which matches the heights 375 and 285 +
    // 90n. Add 20 per gap and 82, then subtract the 1050 clip height. For one page of 3 single
    // rows: 855 + 82 + 40 + 270 - 1050 = 197, so the limit is -197.
    if (page_count == 1) {
        dragscrollMax = -(285 * modelList.Count + 82 + (modelList.Count - 1) * 20 + Comment_count * 90 - 1050);
    }
    else {
        // Earlier pages assume full pages of 10 items. On the last page, its own item count is
        // added to the 10 per earlier page.
        if (page < page_count) {
            dragscrollMax = -(285 * page * 10 + 82 + (page * 10 - 1) * 20 + Comment_count * 90 - 1050);
        }
        else {
            dragscrollMax = -(285 * ((page - 1) * 10 + modelList.Count) + 82 + ((page - 1) * 10 + modelList.Count - 1) * 20 + Comment_count * 90 - 1050);
        }
    }
    // Passes the scroll panel GO[3], the row parent GO[0], the computed limit and the paging state
    // to RefreshData.
    RefreshData.initData(gameObject,GO[3],GO[0],30,80,50,dragscrollMax,GO[8],page,page_count,8);
}
public void refresh(int pageSize, int page, int flag) {
print ("======刷新数据======");
// Flag 1 resets the counters, so new rows restart at 400 and the clearing step drops the old rows.
// Flag 2 keeps the counters, so new rows stack below the existing ones.
refreshFlag = flag;
if(flag == 1){
this.resetPar();
}
StartCoroutine(this.getTestData(InitApp.Model_account + "app/models", pageSize, page));
}
/// <summary>
/// Ends the animation that matches refreshFlag, then resets it to 0 so later replies do not clear
/// rows again. A flag of 0 does nothing.
/// </summary>
public void closeRefPanel() {
if (refreshFlag == 1) {
RefreshData.refreshDownEnd();
refreshFlag = 0;
}
else {
if (refreshFlag == 2) {
RefreshData.refreshUpEnd();
refreshFlag = 0;
}
}
}
/// <summary>
/// Does not reset page or testOneItemHeight; the latter is always set to 375 before it is read.
/// </summary>
public void resetPar() {
itemHeigth = 400;
itemCount = 0;
testItemHeight = 0;
Comment_count = 0;
testTwoItemHeight = 0;
}
/// <summary>
/// Puts the panel at y -40 with a 640x1050 clip at offset y 0. If a later page was loaded, the
/// SpringPanel also eases toward y -42.
/// </summary>
public void resetScroll() {
GO[3].transform.localPosition = new UnityEngine.Vector3(GO[3].transform.localPosition.x,-40,GO[3].transform.localPosition.z);
((UIPanel)GO[3].GetComponent(typeof(UIPanel))).clipRange = new UnityEngine.Vector4(0,0,640,1050);
((UIPanel)GO[3].GetComponent(typeof(UIPanel))).clipOffset = new UnityEngine.Vector2(((UIPanel)GO[3].GetComponent(typeof(UIPanel))).clipOffset.x,0);
if (page > 1) {
    ((SpringPanel)GO[3].GetComponent(typeof(SpringPanel))).target.y = -42;
    ((SpringPanel)GO[3].GetComponent(typeof(SpringPanel))).enabled = true;
}
}
public void OnDisable() {
// Acts only for the panel with this object name. It hides the shared static_GameOb[12] and, unless
// ModelTestDestroy is set, clears the rows and resets the scroll as resetScroll does.
if (name == "garvevik_TestList_Panel") {
NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
if (LanralorPublic.ModelTestDestroy == false) {
InitApp.destroyItem(GO[0]);
GO[3].transform.localPosition = new UnityEngine.Vector3(GO[3].transform.localPosition.x,-40,GO[3].transform.localPosition.z);
((UIPanel)GO[3].GetComponent(typeof(UIPanel))).clipRange = new UnityEngine.Vector4(0,0,640,1050);
((UIPanel)GO[3].GetComponent(typeof(UIPanel))).clipOffset = new UnityEngine.Vector2(((UIPanel)GO[3].GetComponent(typeof(UIPanel))).clipOffset.x,0);
if (page > 1) {
    ((SpringPanel)GO[3].GetComponent(typeof(SpringPanel))).target.y = -42;
    ((SpringPanel)GO[3].GetComponent(typeof(SpringPanel))).enabled = true;
}
}
}
}
public void Main() {}
}
