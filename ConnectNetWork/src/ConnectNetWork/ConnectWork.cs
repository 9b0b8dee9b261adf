/*
 * Wraps Unity WWW requests. A coroutine downloads an image into a UITexture, and a helper builds
 * POST requests that can carry the PHP session cookie. Two parsers turn a response's JSON text
 * into a dictionary or a list, returning null on a network error. checkError then reads a parsed
 * dictionary's errorCode to decide success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using LanralorChan;


namespace ConnectNetWork
{
    public class ConnectWork
    {
        /// <summary>
        /// 图片更新公共方法
        /// </summary>
        /// <param name="go">要更新的界面上的图片</param>
        /// <param name="_imgURL">资源的链接</param>
        public static IEnumerator wwwIMG(GameObject go, string _imgURL)
        {
            Debug.Log("就是测试用的");
            WWW www = new WWW(_imgURL);
            // Yielding the WWW suspends the coroutine until the download finishes, so error and
            // texture are read only after completion.
            yield return www;
            if (www.error != null)
            {
                LanralorLog.LogError("网络发生错误", go);
            }
            else
            {
                // Assumes go has a UITexture component; the downloaded texture replaces its
                // mainTexture.
                UITexture ut = go.GetComponent<UITexture>();
                ut.mainTexture = www.texture;
            }
            www.Dispose();
        }


        public static WWW doNetWorkWithSession(string Url, WWWForm form, bool addSession)
        {
            WWW www;
            if (addSession)
            {
                // The cookie is added to the form's own headers, and the raw form bytes are sent
                // with them, because the WWW(url, form) overload takes no extra headers.
                Hashtable headers = form.headers;
                byte[] formData = form.data;
                headers["Cookie"] = "PHPSESSID=" + LanralorPublic.userSession + ";";
                www = new WWW(Url, formData, headers);
            }
            else
            {
                www = new WWW(Url, form);
            }

            return www;
        }

        public static Dictionary<string, object> dealWWW(WWW dataWWW)
        {
            if (dataWWW.error != null)
            {
                LanralorLog.LogError(dataWWW.error);
                return null;
            }

            // The "as" cast yields null when the JSON root is not an object, for example a
            // top-level array; dealWWWList covers that shape.
            Dictionary<string, object> result = Json.Deserialize(dataWWW.text) as Dictionary<string, object>;
            return result;
        }

        public static List<object> dealWWWList(WWW dataWWW)
        {
            if (dataWWW.error != null)
            {
                LanralorLog.LogError(dataWWW.error);
                return null;
            }
            List<object> result = Json.Deserialize(dataWWW.text) as List<object>;
            return result;
        }

        public static bool checkError(Dictionary<string, object> result)
        {
            if (!result.ContainsKey("errorCode"))
            {
                // A response without errorCode counts as success.
                return true;
            }
            // Concatenating onto an empty string turns a parsed number or a string into text, so 1
            // and "1" both match.
            string errorCodeStr = string.Empty + result["errorCode"];
            if (errorCodeStr == "1")
            {
                // When errorCode is 1 or 0, "msg" must be present and be a string, or the cast
                // throws.
                string tipMsg = (string)result["msg"];
                LanralorLog.LogError(tipMsg);
                return false;
            }
            else if (errorCodeStr == "0")
            {
                string tipMsg = (string)result["msg"];
                LanralorLog.Log(tipMsg);
                return true;
            }
            else
            {
                LanralorLog.LogError("获取过来的数据异常，errorCode不为0也不为1");
                return false;
            }
        }
    }
}
