/*
 * Fetches the user's printer list from the account server each time this object is enabled, then
 * rebuilds a grid of rows from it. OnEnable starts Getjson, which posts uid, phone serial and
 * country to app/bindSnByUser with the session cookie. On success, each list entry becomes a child
 * made from pref under GO[0] and is filled through SetprintInformation. GO[1] and the scroll view
 * on GO[2] are then adjusted to the row count. InitApp.Printer_Number caches the last count, so an
 * unchanged list is not rebuilt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class GetPrintList : MonoBehaviour
{

	public GameObject[] GO;	public GameObject pref;//创建的模块
	
	public void Start () {
	}
	
	public void OnEnable()
{
				print ("---------list---" +
			"---" + InitApp.User_ID);
				StartCoroutine(Getjson(InitApp.User_ID));
}
public void Update () {
	}
	
	public IEnumerator Getjson(string uid)
	{
		
		// Post a request to an HTTP server
		WWWForm form = new WWWForm();
		form.AddField("uid",uid); 
		form.AddField("phone_sn",InitApp.IdentificationCode);
		form.AddField("country",LanralorPublic.languageFlag);
		print ("phone_sn===========>>>"+InitApp.IdentificationCode);
		
		Hashtable headers = form.headers;
		byte[] rawData = form.data;
		
		// The session cookie is added to the form's own headers, so the post carries both the
		// form's content type and the login session.
		headers["Cookie"] = "PHPSESSID=" +InitApp.User_PHPSESSID+";"  ;  
		string url = InitApp.App_account+"app/bindSnByUser";
		
		// POST the URL through the WWW interface.
		WWW www = new WWW(url,rawData,headers);
		
		yield return www;
		AndroidBack.nextScene(InitApp.static_GameOb[0]);//加载圈停屏
		if (www.error != null) {
			Debug.Log(www.error);
			InitApp.Errorbool=true;
			InitApp.TipLabel=Localization.Get("Request_an_error_return");
		}
		else
		{
		print ("NoError");
				AndroidBack.BackScene();
			print ("www===="+www.text);
			var Backlogs = MiniJSON.Json.Deserialize(www.text)as Dictionary<string, object>;	
		// Only an integer errorCode of 0 counts as success; any other value puts the server's msg
		// in LogReTipLabel and loads static_GameOb[1].
		if(Backlogs["errorCode"] is long && (long)Backlogs["errorCode"]==0)
		{
			List<object> list =Backlogs["list"] as List<object>;
			if(list!=null)
			{
				int leng=list.Count;
				// Rows are rebuilt only when the count differs from the cached Printer_Number or a
				// list or language change was flagged; languageboo is cleared here, so it forces
				// just one rebuild.
				if(leng!=InitApp.Printer_Number||InitApp.ListChange||InitApp.languageboo)
				{
				print("pppppppppp===");
				InitApp.languageboo=false;
			for(int childC=0;childC<GO[0].transform.childCount;childC++)Destroy(GO[0].transform.GetChild(childC).gameObject);
			InitApp.Printer_Number=leng;
                    for (int i=0;i<leng;i++)
                    {
                    var list1 = list[i] as Dictionary<string, object>;
                        GameObject GOB=NGUITools.AddChild(GO[0],pref);		
                        // The row whose sn matches the currently bound printer gets "1" as its
                        // flag, and every other row gets "0".
                        if(list1["sn"].Equals(InitApp.Current_BindingPrinter_Id))
                        {//当前绑定的打印机,
                        ((SetprintInformation)GOB.GetComponent(typeof(SetprintInformation))).SetImformation((string)list1["name"],(string)list1["sn"],(string)list1["make_time"],(string)list1["color"],(string)list1["pic"],"1",list1["goods_version"],(string)list1["has_camera"]);//定义子控件的值
                        }else
                        {                    
                        ((SetprintInformation)GOB.GetComponent(typeof(SetprintInformation))).SetImformation((string)list1["name"],(string)list1["sn"],(string)list1["make_time"],(string)list1["color"],(string)list1["pic"],"0",list1["goods_version"],(string)list1["has_camera"]);//定义子控件的值

                        }
			print("mmmmmmmmm===");

                    }
					// Five or more rows fill the view, so the footer is pinned at -350 and the
					// scroll view is enabled.
					if(leng>=5)
					{
			GO[1].transform.localPosition=new Vector3(GO[1].transform.localPosition.x, -350f,GO[1].transform.localPosition.z);
					((UIScrollView)GO[2].GetComponent(typeof(UIScrollView))).enabled=true;
				}else{
					// The footer moves down 140 per row: 3 rows give -(100+420+118)+568 = -70, and
					// 0 rows give 350.
					float locat=-1*(100+leng*140+118)+568;
			GO[1].transform.localPosition=new Vector3(GO[1].transform.localPosition.x, locat,GO[1].transform.localPosition.z);
					((UIScrollView)GO[2].GetComponent(typeof(UIScrollView))).enabled=false;
				}
			((UIGrid)GO[0].GetComponent(typeof(UIGrid))).repositionNow = true;
				}
			}
			else
			{
			// A null list clears the grid and resets the cached count to 0, so the next non-empty
			// reply always rebuilds.
			InitApp.languageboo=false;	
			for(int childC=0;childC<GO[0].transform.childCount;childC++)Destroy(GO[0].transform.GetChild(childC).gameObject);
			InitApp.Printer_Number=0;
			}
		}else
		{
				InitApp.LogReTipLabel=(string)Backlogs["msg"];
				AndroidBack.nextScene(InitApp.static_GameOb[1]);
	  	}
		}
	}
}
