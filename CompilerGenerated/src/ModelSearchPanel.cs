/*
 * Searches models by the text typed into the input in GO[3] and lists the results page by page.
 * Search or submit shows the loading overlay InitApp.static_GameOb[12], clears the grid GO[0] and
 * requests page 1 with ten items. The reply either fills the grid from the prefab GO[4] or adds a
 * "no data" item from GO[5], then passes the paging state to RefreshData. refresh, seModelData and
 * closeRefPanel share refreshFlag: 1 replaces the list, 2 appends to it, and closeRefPanel resets
 * it to 0.
 */
using UnityEngine;
using System.Collections;
using System;
using Object = UnityEngine.Object;
using MiniJSON;
using System.Collections.Generic;

[Serializable]
public class ModelSearchPanel : MonoBehaviour {
	public GameObject[] GO;
    public GameObject searchLabel;
    public int page = 0;
    public int page_count;
    public int refreshFlag = 0;//是否刷新
    public string searchContent;
    public GameObject NoDataItem;

	public virtual void Awake (){
        UIEventListener.Get(searchLabel).onClick = search;
		EventDelegate.Add(GO[3].GetComponent<UIInput>().onSubmit, OnSubmit);
		GO[3].GetComponent<UIInput>().isSelected = true;
	}

    /// <summary>
    /// This runs only for the object with this exact name, and only while InitApp.ModelSearchFlag
    /// is set. It hides the overlay, clears the grid and returns the scroll panel GO[1] to its
    /// starting position and clip. When RefreshData.page is above 1, it also springs the panel to y
    /// -42.
    /// </summary>
    public virtual void OnDisable (){
        string objName = this.name;
        switch (objName){
            case "garvevik_ModelSearch_Panel":
                if(InitApp.ModelSearchFlag){
                    NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
                    InitApp.destroyItem(GO[0]);
                    NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
                    GO[1].transform.localPosition = new Vector3(GO[1].transform.localPosition.x, -40, GO[1].transform.localPosition.z);
                    (GO[1].GetComponent(typeof(UIPanel)) as UIPanel).clipRange = new Vector4(0, 0, 640, 1050);
                    (GO[1].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset = new Vector2((GO[1].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset.x, 0);
                    if(RefreshData.page > 1 ){
                        (GO[1].GetComponent(typeof(SpringPanel)) as SpringPanel).target.y = -42;
                        (GO[1].GetComponent(typeof(SpringPanel)) as SpringPanel).enabled = true;
                    }
                }
            break;
        }
    }

    /// <summary>
    /// Same steps as search. An empty input does nothing.
    /// </summary>
    public virtual void OnSubmit (){
        if((GO[3].GetComponent(typeof(UIInput)) as UIInput).value.Length > 0){
            AndroidBack.nextScene(InitApp.static_GameOb[12]);
            InitApp.destroyItem(GO[0]);
            searchContent = (GO[3].GetComponent(typeof(UIInput)) as UIInput).value;
            StartCoroutine(ModelSearch(searchContent,10,1));
        }
    }

    public virtual void search (GameObject button){
        if((GO[3].GetComponent(typeof(UIInput)) as UIInput).value.Length > 0){
            AndroidBack.nextScene(InitApp.static_GameOb[12]);
            InitApp.destroyItem(GO[0]);
            searchContent = (GO[3].GetComponent(typeof(UIInput)) as UIInput).value;
            StartCoroutine(ModelSearch(searchContent,10,1));
        }
    }

    /// <summary>
    /// this.page is set before the request. The local dictionary named page shadows the field, so
    /// the field is written through this.
    /// </summary>
    public virtual IEnumerator ModelSearch (string searchData,int page_size,int page_num){
        this.page = page_num;//当前第几页
        
        WWWForm Form = new WWWForm();
        string _Url = InitApp.Model_account +"app/models";

        Form.AddField("s",searchData);
        Form.AddField("country",LanralorPublic.languageFlag);
        Form.AddField("page_size",page_size);
        Form.AddField("page",page_num);
        Hashtable headers = Form.headers;
        byte[] rawData = Form.data;            
        headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID  +";";   
        WWW  www = new WWW(_Url, rawData, headers);
        yield return www;
    
        if(www.error != null){//网络异常
            LanralorPublic.loadbackFlag = true;
            LanralorPublic.loadDataFlag = false;
            LanralorPublic.loadData_String = "Request_an_error_return";
        }else{//网络正常
            Dictionary<string, object> ru=Json.Deserialize(www.text) as Dictionary<string, object>;
                
            // page_count is read before the list is built, so seModelData can tell whether this is
            // the last page.
            Dictionary<string, object> page =ru["page"] as Dictionary<string, object>;
                page_count = Convert.ToInt32(page["page_count"]);//获取一共几页

            List<object> searchModelList = ru["product"] as List<object>;//搜索模型的结果
            // Removes a leftover "no data" item from an earlier empty search before the new
            // results are shown.
            if(NoDataItem != null)
            Object.Destroy(NoDataItem);
            seModelData(searchModelList);

        }


    }

    /// <summary>
    /// refreshFlag is read here, before closeRefPanel resets it to 0. This order is what makes a
    /// pull-down refresh replace the list.
    /// </summary>
    public virtual void seModelData (List<object> searchModelList){
        
        if(refreshFlag == 1){
            // Object.Destroy takes effect after the frame, so childCount does not change during
            // this loop.
            for(int i = 0 ; i < GO[0].transform.childCount ; i++){
                Object.Destroy(GO[0].transform.GetChild(i).gameObject);
            }
        }
        if(searchModelList.Count == 0){
            NoDataItem = NGUITools.AddChild(GO[1],GO[5]);
        }else{
            for(int i = 0 ; i < searchModelList.Count ; i++){
                Dictionary<string, object> Data = searchModelList[i] as Dictionary<string, object>;//单个模型的内容
                GameObject newSelect = NGUITools.AddChild(GO[0],GO[4]);//添加基础显示样式
                string youhua = (string)Data["name"];
                // Names longer than 8 characters are cut. A 10-character name shows its first 8
                // characters followed by "...".
                if(youhua.Length > 8){
                    youhua = youhua.Substring(0, 8)+"...";
                }
                // The first attachment supplies the image, id and stl, so every product needs at
                // least one attachment.
                List<object> attachment = Data["attachment"] as List<object>;
                //模型附件数组
                Dictionary<string, object> attachmentDatas = attachment[0] as Dictionary<string, object>;//打印的图片附件，用于展示

                (newSelect.GetComponent(typeof(SetData)) as SetData).setSearchData(
                    /*0*/ (string)attachmentDatas["image_60_60"],//模型截图
                    /*1*/ (string)attachmentDatas["id"],//模型附件的ID
                    /*2*/ Data["uid"].ToString(),//模型上传者的UID
                    /*3*/ (string)Data["user_id"],//模型上传者的ID，用于点击时进入
                    /*4*/ (string)attachmentDatas["stl"],//模型stl文件id;
                    /*5*/ (string)Data["id"],//模型的ID
                    /*6*/ (string)Data["image_110_110"],//模型原始截图大小
                    /*7*/ (string)Data["username"],//模型上传者的用户名
                    /*8*/ youhua,
                    /*9*/ (string)Data["attachmentsize"],//模型文件的大小
                    //模型的点赞数
                    /*10*/ (string)Data["like_count"],
                    //模型的评论数
                    /*11*/(string)Data["comment_count"],
                    //模型大小
                    /*12*/(string)Data["attachmentsize"],
                    //模型上传时间
                    /*13*/(string)Data["create_time"]
                    );


            }
            (GO[0].GetComponent(typeof(UIGrid)) as UIGrid).repositionNow = true;//grid自动Enble=true 对grid进行排序
        }
        NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
        closeRefPanel();
        // This is the list height used for paging. On a middle page, page 1 gives 980 - 390*10 =
        // -2920. On a last page 3 with 4 items, it gives 980 - 390*(20+4) = -8380.
        int bottomHight = 0;
        
        if(this.page < this.page_count){
            //当前显示的总长度
            bottomHight = 980 - 390 * (this.page * 10);
        }else{
            //最后一页判断
            bottomHight = 980 - 390 * ((this.page-1)*10 + searchModelList.Count);
        }
        RefreshData.initData(this.gameObject,GO[1],GO[0],5,37,50,bottomHight,GO[2],page,page_count,6);

    }

    /// <summary>
    /// flag chooses how seModelData treats the existing items and which end callback closeRefPanel
    /// fires. The search text is the last submitted one, not the current input.
    /// </summary>
    public virtual void refresh (int pageSize,int page,int flag){
        refreshFlag = flag;
        StartCoroutine(ModelSearch(searchContent,pageSize,page));
    }

    /// <summary>
    /// Flag 1 ends a pull-down refresh and flag 2 ends a pull-up load. With flag 0 nothing happens.
    /// </summary>
    public virtual void closeRefPanel (){
        if(refreshFlag == 1){
            RefreshData.refreshDownEnd();
            refreshFlag = 0;
        }else if(refreshFlag == 2){
            RefreshData.refreshUpEnd();
            refreshFlag = 0;
        }
    }


    public virtual void Main (){

    }
}
