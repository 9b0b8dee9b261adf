/*
 * Shows the size of the error log under persistentDataPath and uploads it to the app/bug endpoint.
 * The upload runs when the panel is enabled and the log exceeds 500 KB, or when the label's parent
 * is clicked. postData sends the log with app and user fields and a PHPSESSID cookie, and deletes
 * the file on errorCode "0". Whatever the outcome, it fills the LanralorPublic prompt fields and
 * shows Lanralor.static_GO[0].
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using MiniJSON;

public class SubmitLog : MonoBehaviour {
    private long logSize;
    public GameObject logSizeLabel;
    private string path;
	// Use this for initialization
	void Awake () {
        path = Application.persistentDataPath + "/ ErrorLog/ErrorLog.txt";
        UIEventListener.Get(logSizeLabel.transform.parent.gameObject).onClick = submitLog;
	}


    void OnEnable()
    {
        if (File.Exists(path))
        {
            FileInfo fileInfo = new FileInfo(path);
            logSize = fileInfo.Length;

            // The size is shown in kilobytes with one decimal, so 2560 bytes shows as "2.5 K".
            logSizeLabel.GetComponent<UILabel>().text = (logSize / 1024f).ToString("f1") + " K";
            // Uses integer division: 512,000 bytes gives 500 and is not sent, while 513,024 bytes
            // gives 501 and is sent.
            if ((logSize / 1024) > 500)
            {
                string log = LoadFile();
                StartCoroutine(postData(log));
            }
        }  
    }
	
    /**
     * 提交日志
     * */ 
    private void submitLog(GameObject Btn)
    {
        // LoadFile returns null when the file can't be opened; the upload starts only if the file
        // exists.
        string log = LoadFile();
        if (File.Exists(path))
        {
            StartCoroutine(postData(log));     
        }
    }

    private IEnumerator postData(string log)
    {
        WWWForm form = new WWWForm();
        form.AddField("app_version", LanralorPublic.app_version);
        form.AddField("country", LanralorPublic.country);
        form.AddField("from_type", LanralorPublic.from_type);
        form.AddField("uid", LanralorPublic.uid);
        Debug.Log("======LanralorPublic.sn====="+LanralorPublic.sn);
        form.AddField("sn", LanralorPublic.sn);
        form.AddField("content", log);
        form.AddField("type", 2);
        var headers = form.headers;
        byte[] rawData = form.data;
        // The session cookie is added to the form's own headers, which are then sent with the raw
        // form data.
        headers["Cookie"] = "PHPSESSID=" + LanralorPublic.userSession + ";";
        WWW www = new WWW(LanralorPublic.App_account + "/app/bug", rawData, headers);
        yield return www;
        if (www.error != null)
        {
            // On a transport error the prompt uses a localization key (prompt_flag true). The
            // server replies below set prompt_flag false, so msg is shown as given.
            LanralorPublic.prompt_flag = true;
            LanralorPublic.prompt_string = "Request_an_error_return";
            NGUITools.SetActive(Lanralor.static_GO[0], true);
            yield break;
        }
        Dictionary<string, object> data = Json.Deserialize(www.text) as Dictionary<string, object>;
        if (data["errorCode"].ToString() == "0")
        {

            Debug.Log("=======提交成功======");
            //删除log;
            File.Delete(path);

            //当前提示语句为动态编译的
            LanralorPublic.prompt_flag = false;
            LanralorPublic.prompt_string = data["msg"].ToString();
            NGUITools.SetActive(Lanralor.static_GO[0], true);
        }
        else
        {
            Debug.Log("=======提交失败======");
            LanralorPublic.prompt_flag = false;
            LanralorPublic.prompt_string = data["msg"].ToString();
            NGUITools.SetActive(Lanralor.static_GO[0], true);
        }
    }


    private string LoadFile()
    {
        StreamReader sr = null;
        try
        {
            sr = File.OpenText(path);
        }
        catch (System.Exception e)
        {
            return null;
        }
        string line;
        System.Collections.ArrayList arrlist = new System.Collections.ArrayList();
        while ((line = sr.ReadLine()) != null)
        {
            arrlist.Add(line);
        } 
        sr.Close();
        sr.Dispose();
        return string.Join(",", (string[])arrlist.ToArray(typeof(string)));
    }
}
