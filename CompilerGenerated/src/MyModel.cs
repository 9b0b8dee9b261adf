/*
 * Loads the current user's models, or another user's when InitApp.OtherUser_Id is non-empty, from
 * "app/myModels" with the session cookie, and lists them in a UIGrid under GO[0]. OnEnable resets
 * scroll panel GO[4]. If InitApp.MyModelFlag is set, it also sets the title, shows the shared
 * static_GameOb[12] and requests page 1; otherwise it only sets the flag again. getPrintModel
 * parses the reply and passes the products to setMyModel, which builds rows, hides
 * static_GameOb[12], ends any refresh animation and gives RefreshData a scroll limit. refreshFlag
 * works as in the test list: 1 reloads and 2 appends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
[System.Serializable]
public class MyModel : UnityEngine.MonoBehaviour {
public UnityEngine.GameObject[] GO;
public int page;
public int page_count;
/// <summary>
/// 0 when idle, 1 for a pull-down reload, 2 for a load-more; set by refresh and cleared by
/// closeRefPanel.
/// </summary>
public int refreshFlag;
public MyModel() {
}
public void OnEnable() {
if (name == "garvevik_MyModel_Panel") {
GO[4].transform.localPosition = new UnityEngine.Vector3(GO[4].transform.localPosition.x,-40,GO[4].transform.localPosition.z);
((UIPanel)GO[4].GetComponent(typeof(UIPanel))).clipRange = new UnityEngine.Vector4(0,0,640,1050);
((UIPanel)GO[4].GetComponent(typeof(UIPanel))).clipOffset = new UnityEngine.Vector2(((UIPanel)GO[4].GetComponent(typeof(UIPanel))).clipOffset.x,0);
// A cleared flag skips exactly one load and re-arms it. OnDisable also checks the flag, so the
// rows survive that cycle.
if (InitApp.MyModelFlag) {
LanralorPublic.loadDataFlag = true;
refreshFlag = 0;
if (InitApp.OtherUser_Id.Length > 0) {
    ((UILabel)GO[5].GetComponent(typeof(UILabel))).text = Localization.Get("He_modeling");
}else{
    ((UILabel)GO[5].GetComponent(typeof(UILabel))).text = Localization.Get("My_model");
}
NGUITools.SetActiveSelf(InitApp.static_GameOb[12], true);
StartCoroutine(this.getPrintModel(InitApp.Model_account + "app/myModels", 10, 1));
}
else {
InitApp.MyModelFlag = true;
}
}
}
public System.Collections.IEnumerator getPrintModel(string _Url, int page_size, int page_num) {
    this.page = page_num;
    UnityEngine.WWWForm Form = new UnityEngine.WWWForm();
    print ("=======InitApp.OtherUser_Id====="+InitApp.OtherUser_Id);
    Form.AddField("user_id", (InitApp.OtherUser_Id.Length > 0) ? InitApp.OtherUser_Id : "");
    Form.AddField("is_modeling", 1);
    Form.AddField("page_size", page_size);
    Form.AddField("page", page_num);
    Form.AddField("country", LanralorPublic.languageFlag);
    // The form's own headers are reused with a PHPSESSID cookie added, and the encoded form body
    // is posted with them.
    System.Collections.Hashtable headers = Form.headers;
    byte[] rawData = Form.data;
    headers["Cookie"] = ("PHPSESSID=" + InitApp.User_PHPSESSID) + ";";
    UnityEngine.WWW www = new UnityEngine.WWW(_Url, rawData, headers);
    yield return www;
    if (www.error != null) {
        LanralorPublic.loadbackFlag = true;
        LanralorPublic.loadDataFlag = false;
        LanralorPublic.loadData_String = "Request_an_error_return";
        yield break;
    }
    print ("====dsadadaad======"+www.text);
    Dictionary<string, object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
    Dictionary<string, object> page = ru["page"] as Dictionary<string, object>;
    page_count = System.Convert.ToInt32(page["page_count"]);
    List<object> MyModelList = ru["product"] as List<object>;
    if (MyModelList.Count > 0) {
        setMyModel(MyModelList);
    }
    else if (refreshFlag == 2) {
        // A load-more past the last page keeps the rows shown.
        closeRefPanel();
    }
    else {
        // On a pull-down reload with no results, the old rows are removed before the placeholder.
        // Static_GameOb[12] and GO[3] are hidden.
        if (refreshFlag == 1) InitApp.destroyItem(GO[0]);
        NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
        NGUITools.SetActiveSelf(GO[3], false);
        UnityEngine.GameObject NoModelitem = NGUITools.AddChild(GO[0],GO[2]);
        NoModelitem.transform.localPosition = new UnityEngine.Vector3(0,-250,0);
        closeRefPanel();
    }
}
public void setMyModel(System.Collections.Generic.List<object> MyModelList) {
    // Only a reload clears the grid. Destroy is deferred, so the loop reaches every child.
    if (refreshFlag == 1) {
        for (int j = 0;GO[0].transform.childCount > j;j++) {
            UnityEngine.Object.Destroy(GO[0].transform.GetChild(j).gameObject);
        }
    }
    for (int i = 0;MyModelList.Count > i;i++){
        Dictionary<string, object> printData = MyModelList[i] as Dictionary<string, object>;
        List<object> Attachment = printData["attachment"] as List<object>;
        // Only the first attachment of each product is shown.
        Dictionary<string, object> Attach = Attachment[0] as Dictionary<string, object>;
        UnityEngine.GameObject printModel = NGUITools.AddChild(GO[0],GO[1]);
        SetData setData = (SetData)printModel.GetComponent(typeof(SetData));
        setData.setMyModelList((string)Attach["image_60_60"],(string)Attach["id"],(string)Attach["stl"],(string)printData["id"],(string)printData["username"],(string)printData["create_time"],(string)printData["image_110_110"],(string)printData["name"],(string)printData["attachmentsize"],(string)printData["attachmentsize"]);
    }
    ((UIGrid)GO[0].GetComponent(typeof(UIGrid))).repositionNow = true;
    NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
    closeRefPanel();
    int dragscrollMax;
    // Each row counts as 245 from a base of 890. Page 2 of 3 gives 890 - 4900 = -4010. A last page
    // 3 with 4 items gives 890 - 245*24 = -4990.
    if (page < page_count) {
        dragscrollMax = 890 - 245 * page * 10;
    }
    else {
        dragscrollMax = 890 - 245 * ((page - 1) * 10 + MyModelList.Count);
    }
    RefreshData.initData(gameObject,GO[4],GO[0],5,37,50,dragscrollMax,GO[6],page,page_count,2);
}
public void OnDisable() {
if (name == "garvevik_MyModel_Panel") {
// Runs the same reset as OnEnable, and clears the rows only when the flag is set.
if (InitApp.MyModelFlag) {
NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
InitApp.destroyItem(GO[0]);
GO[4].transform.localPosition = new UnityEngine.Vector3(GO[4].transform.localPosition.x,-40,GO[4].transform.localPosition.z);
((UIPanel)GO[4].GetComponent(typeof(UIPanel))).clipRange = new UnityEngine.Vector4(0,0,640,1050);
((UIPanel)GO[4].GetComponent(typeof(UIPanel))).clipOffset = new UnityEngine.Vector2(((UIPanel)GO[4].GetComponent(typeof(UIPanel))).clipOffset.x,0);
if (page > 1) {
    ((SpringPanel)GO[4].GetComponent(typeof(SpringPanel))).target.y = -42;
    ((SpringPanel)GO[4].GetComponent(typeof(SpringPanel))).enabled = true;
}
}
}
}
public void refresh(int pageSize, int page, int flag) {
refreshFlag = flag;
StartCoroutine(this.getPrintModel(InitApp.Model_account + "app/myModels", pageSize, page));
}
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
public void Main() {}
}
