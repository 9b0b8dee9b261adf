/*
 * Loads one user's printed models from the server a page at a time and lists them in an NGUI grid.
 * OnEnable of the panel named cjh_IPrinted_Model_Panel requests page 1, and refresh asks for any
 * page with a mode in refreshFlag. Each getPrintModel response either builds rows in
 * setIPrintModel or shows an empty placeholder. closeRefPanel then ends the matching pull
 * animation in RefreshData. The fields page, page_count and refreshFlag carry state from the
 * request to those later steps, so refresh must set the flag before its request starts.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MiniJSON;


[System.Serializable]
public class IprintedModel : MonoBehaviour
{
    /// <summary>
    /// GO[0] is the grid that rows are added to, GO[1] the row prefab holding SetData, GO[2] the
    /// empty-list placeholder, GO[4] the clipped scroll panel and GO[5] the title label.
    /// </summary>
    public GameObject[] GO;
    public int page;
    public int page_count;
    /// <summary>
    /// Holds 0 for a plain load, 1 for a reload that replaces the rows, and 2 for a load-more that
    /// appends; closeRefPanel puts it back to 0.
    /// </summary>
    public int refreshFlag;
    public void OnEnable()
    {
        string nameStr = this.name;
        if (nameStr == "cjh_IPrinted_Model_Panel")
        {
            // An OnEnable with IPrintedFlag cleared (back from a screen opened over the list) only
            // sets it again and loads nothing; every other enable fetches page 1 with 10 items.
            if (InitApp.IPrintedFlag)
            {
                LanralorPublic.loadDataFlag = true;
                if (InitApp.OtherUser_Id.Length > 0)
                {
                    GO[5].GetComponent<UILabel>().text = Localization.Get("He_print");
                }
                else
                {
                    GO[5].GetComponent<UILabel>().text = Localization.Get("My_Printing");
                }
                NGUITools.SetActiveSelf(InitApp.static_GameOb[12], true);
                StartCoroutine(getPrintModel(InitApp.Model_account + "app/printList", 10, 1));
            }
            else
                InitApp.IPrintedFlag = true;
        }
    }

    public IEnumerator getPrintModel(string _Url, int page_size, int page_num)
    {
        page = page_num;
        WWWForm postData = new WWWForm();
        // No other user gives an empty user_id, which matches the My_Printing title set in
        // OnEnable.
        postData.AddField("user_id", InitApp.OtherUser_Id.Length <= 0 ? "" : InitApp.OtherUser_Id);
        postData.AddField("page_size", page_size);
        postData.AddField("page", page_num);
        postData.AddField("country", LanralorPublic.languageFlag);
        // Takes the form's own headers and adds the session Cookie, so the request keeps the
        // form's content type and carries the login.
        Hashtable hash = postData.headers;
        byte[] postRawData = postData.data;
        hash["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";

        WWW www1 = new WWW(_Url, postRawData, hash);

        yield return www1;
        // On a network error the shared Lanralor flags are set and the grid is left unchanged.
        if (www1.error != null)
        {
            LanralorPublic.loadbackFlag = true;
            LanralorPublic.loadDataFlag = false;
            LanralorPublic.loadData_String = "Request_an_error_return";
            yield break;
        }
        print(www1.text);
        Dictionary<string, object> dict = Json.Deserialize(www1.text) as Dictionary<string, object>;
        Dictionary<string, object> pageData = dict["page"] as Dictionary<string, object>;
        page_count = Convert.ToInt32(pageData["page_count"]);

        List<object> CounponList = dict["data"] as List<object>;
        // An empty data list hides GO[3] and adds the GO[2] placeholder at y = -150 instead of
        // rows; a load-more past the last page keeps the rows.
        if (CounponList.Count > 0)
        {
            setIPrintModel(CounponList);
        }
        else if (refreshFlag == 2)
            closeRefPanel();
        else
        {
            if (refreshFlag == 1)
                InitApp.destroyItem(GO[0]);
            NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
            NGUITools.SetActiveSelf(GO[3], false);
            GameObject textGO1 = NGUITools.AddChild(GO[0], GO[2]);
            textGO1.transform.localPosition = new Vector3(0, -150, 0);
            closeRefPanel();
        }
    }
    public void setIPrintModel(List<object> IPrintList)
    {
        // Destroy only takes effect at the end of the frame, so childCount stays fixed while this
        // loop walks the old rows by index.
        if (refreshFlag == 1)
        {
            for (int i = 0; i < GO[0].transform.childCount; i++)
                Destroy(GO[0].transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < IPrintList.Count; i++)
        {
            Dictionary<string, object> d = IPrintList[i] as Dictionary<string, object>;
            GameObject Go = NGUITools.AddChild(GO[0], GO[1]);
            SetData s = Go.GetComponent<SetData>();
            s.setIPrintList(d["attachment_id"] as string, d["upload_type"].ToString(), d["image"] as string, d["image_60_60"] as string,
                d["uid"] as string, d["user_id"] as string, d["stl"] as string, d["product_id"] as string, d["username"] as string,
                d["image_100_100"] as string, d["name"] as string, d["like_count"] as string, d["comment_count"] as string, d["layer"] as string,
                d["fill"] as string, d["speed"] as string, d["support"] as string, d["substrate"] as string, d["print_time"] as string, d["print_count"] as string);
        }
        // The grid lays out the new rows on its next update, not right away.
        GO[0].GetComponent<UIGrid>().repositionNow = true;
        NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
        closeRefPanel();
        int y;
        // Counts 315 per row and 10 rows per page; page 2 of 3 gives 1022 - 315*20 = -5278, and a
        // last page 3 with 4 rows gives 1022 - 315*24 = -6538.
        if (page < page_count)
            y = 1022 - 315 * page * 10;
        else
            y = 1022 - 315 * ((page - 1) * 10 + IPrintList.Count);
        RefreshData.initData(gameObject, GO[4], GO[0], 5, 37, 50, y, GO[6], page, page_count, 1);
    }
    public void OnDisable()
    {
        string nameStr = this.name;
        if (nameStr == "cjh_IPrinted_Model_Panel")
        {
            if (InitApp.IPrintedFlag)
            {
                NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
                InitApp.destroyItem(GO[0]);
                // Puts the scroll panel back at y -40 with a 640x1050 clip and zero clip offset,
                // so the next open starts at the top.
                GO[4].transform.localPosition = GO[4].transform.localPosition = new Vector3(GO[4].transform.localPosition.x, -40, GO[4].transform.localPosition.z);
                GO[4].GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 640, 1050);
                GO[4].GetComponent<UIPanel>().clipOffset = new Vector2(GO[4].GetComponent<UIPanel>().clipOffset.x, 0);
            }
        }
    }
    public void refresh(int pageSize, int page, int flag)
    {
        // Stored first, so getPrintModel and closeRefPanel can read the mode after the request
        // returns.
        refreshFlag = flag;
        StartCoroutine(getPrintModel(InitApp.Model_account + "app/printList", pageSize, page));
    }

    public void closeRefPanel()
    {
        // Any other flag value, such as 0 on the first load, ends no animation.
        if (refreshFlag == 1)
        {
            RefreshData.refreshDownEnd();
            refreshFlag = 0;
        }
        else if (refreshFlag == 2)
        {
            RefreshData.refreshUpEnd();
            refreshFlag = 0;
        }
    }
}
