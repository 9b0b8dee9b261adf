using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class Register : MonoBehaviour {
    public GameObject[] GO;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        switch (this.name)
        {
            case "Set_next_Button":
                // A SetupMode other than Forgot or Registration makes the click do nothing. In
                // both handled modes, AndroidBack.nextScene(InitApp.static_GameOb[0]) runs before
                // the request is sent.
                switch (InitApp.SetupMode)
                {
                    case "Forgot":
                        AndroidBack.nextScene(InitApp.static_GameOb[0]);
                        print("===Phone_forg====");
                        ChangePassword(InitApp.Phone, InitApp.Country_Id, InitApp.Return_code, GO[0].GetComponent<UIInput>().value);
                        break;
                    case "Registration":
                        AndroidBack.nextScene(InitApp.static_GameOb[0]);
                        Register_phone();
                        break;
                }

                break;
            case "Set_Email_next_Button":
                switch (InitApp.SetupMode)
                {
                    case "Forgot":
                        AndroidBack.nextScene(InitApp.static_GameOb[0]);
                        // Email reset passes the account name as username and an empty country
                        // prefix.
                        ChangePassword(InitApp.User_name, string.Empty, InitApp.Return_code, GO[0].GetComponent<UIInput>().value);
                        break;
                    case "Registration":
                        AndroidBack.nextScene(InitApp.static_GameOb[0]);
                        Register_Email();
                        break;
                }
                break;
        }
    }

    //============手机注册
    private void Register_phone() {

        string time = GetTime();
        string Url = InitApp.Model_account + "app/register";
        string mobile = InitApp.Phone;
        string real_name = GO[1].GetComponent<UIInput>().value;
        string Set_password = GO[0].GetComponent<UIInput>().value;
        string countryid = InitApp.Country_Id;

        // The signature input is InitApp.MD5_Key, then the password, then the timestamp string,
        // joined with no separator; changing the order changes the hash.
        string Md5sign = InitApp.MD5_Key + Set_password + time;
        string sign = Md5Sum(Md5sign);

        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("mobile", mobile);
        dic.Add("realname", real_name);
        dic.Add("password", Set_password);
        dic.Add("mobile_prefix_id", countryid);
        dic.Add("time", time);
        dic.Add("sign", sign);
        StartCoroutine(LinkUrl(Url, dic, mobile));
    }
    //邮箱注册
    private void Register_Email()
    {

        string time = GetTime();
        string Url = InitApp.Model_account + "app/register";
        string email = InitApp.User_name;
        string real_name = GO[1].GetComponent<UIInput>().value;
        string Set_password = GO[0].GetComponent<UIInput>().value;

        string Md5sign = InitApp.MD5_Key + Set_password + time;
        string sign = Md5Sum(Md5sign);

        // Same form as phone sign-up, but keyed by email and without mobile_prefix_id.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("email", email);
        dic.Add("realname", real_name);
        dic.Add("password", Set_password);
        dic.Add("time", time);
        dic.Add("sign", sign);
        StartCoroutine(LinkUrl(Url, dic, email));
    }
    
    /// <summary>
    /// Posts the form and waits for the reply. username, the phone number or email used to
    /// register, is what gets saved as User_name on success.
    /// </summary>
    public IEnumerator LinkUrl(string url, Dictionary<string,string> dic,string username)
    {
        WWW www = new WWW(url, InitApp.formAdd(dic));
        yield return www;
        print("www========pp==" +www.text);
        // A transport error only sets the error flag and tip text. The body is not parsed and no
        // scene call is made on this path.
        if (www.error != null)
        {
            Debug.Log(www.error);
            InitApp.Errorbool = true;
            InitApp.TipLabel = Localization.Get("Request_an_error_return");
        }
        else
        {
            // BackScene runs as soon as a reply arrives, before parsing. The keys uid, PHPSESSID
            // and realname are read only when errorCode is 0, and msg only otherwise.
            AndroidBack.BackScene();
            Dictionary<string, object> Backlogs = new Dictionary<string, object>();
            Backlogs = (Dictionary<string, object>)MiniJSON.Json.Deserialize(www.text);
            // Concatenating with an empty string turns errorCode into text whatever type the JSON
            // parser produced, so a numeric 0 and a string "0" both match.
            string pd = Backlogs["errorCode"] + string.Empty;
            if (pd.Equals("0"))
            {
                //请求成功
                InitApp.User_ID = (string)Backlogs["uid"];
                InitApp.User_PHPSESSID = (string)Backlogs["PHPSESSID"];
                InitApp.User_realname = (string)Backlogs["realname"];
                
                // Persists the username and the password taken from the submitted form.
                PlayerPrefs.SetString("User_name", username);
                PlayerPrefs.SetString("User_password", dic["password"]);
                InitApp.User_isLogin = true;
                InitApp.Register_LinkServer = true;
                AndroidBack.nextScene(GO[2]);
            }
            else
            {
                InitApp.LogReTipLabel = (string)Backlogs["msg"];
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }

        }
    }

    public string GetTime()
    {
        // Whole seconds since 1970-01-01 00:00, taken from the device's local clock reading. A
        // tick is 100 ns, so dividing by 10,000,000 gives seconds; for example, 25,000,000 ticks
        // truncates to 2.
        long SunTime = (DateTime.Now.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000;
        return SunTime + string.Empty;
    }
    public string Md5Sum(string input)
    {
        MD5 md5Hash = MD5.Create();
        // Bytes come from ASCII encoding. The 16-byte MD5 result is written as 32 uppercase hex
        // characters by the X2 format.
        byte[] data = Encoding.ASCII.GetBytes(input);  
        byte[] hash = md5Hash.ComputeHash(data);  

        // Create a new Stringbuilder to collect the bytes     
        // and create a string.     
        StringBuilder sBuilder = new StringBuilder();
        // Loop through each byte of the hashed data     
        // and format each one as a hexadecimal string.    
        for (int i = 0; i < hash.Length; i++)
        {
            sBuilder.Append(hash[i].ToString("X2"));
        }
        // Return the hexadecimal string.     
        return sBuilder.ToString();
    }
    private void ChangePassword(string username,string mobile_prefix_id,string return_code,string password) { 
         
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("username", username);
        dic.Add("password", password);
        dic.Add("return_code",return_code);
		dic.Add("mobile_prefix_id",mobile_prefix_id);
        string url=InitApp.Model_account+ "app/restpwd";

        foreach (KeyValuePair<string, string> dics in dic)
        {
            // Logs each form field, printing asterisks in place of the password value.
            print("======" + dics.Key + "======" + (dics.Key == "password" ? "******" : dics.Value) + "\n");
        }
        StartCoroutine(RepassWord(url, dic, username));
    }
    //重设密码的返回
    private IEnumerator RepassWord(string url, Dictionary<string, string> dic, string username)
    {
        // Handles the reset reply the same way LinkUrl handles the registration reply, so a
        // successful reset also marks the user logged in and saves the new password.
        WWW www = new WWW(url, InitApp.formAdd(dic));
        yield return www;
        print("www========pp==" + www.text);
        if (www.error != null)
        {
            Debug.Log(www.error);
            InitApp.Errorbool = true;
            InitApp.TipLabel = Localization.Get("Request_an_error_return");
        }
        else
        {
            AndroidBack.BackScene();
            Dictionary<string, object> Backlogs = new Dictionary<string, object>();
            Backlogs = (Dictionary<string, object>)MiniJSON.Json.Deserialize(www.text);

            string pd = Backlogs["errorCode"] + string.Empty;
            if (pd.Equals("0"))
            {
                //请求成功
                InitApp.User_ID = (string)Backlogs["uid"];
                InitApp.User_PHPSESSID = (string)Backlogs["PHPSESSID"];
                InitApp.User_realname = (string)Backlogs["realname"];
               
                PlayerPrefs.SetString("User_name", username);
                PlayerPrefs.SetString("User_password", dic["password"]);
                InitApp.User_isLogin = true;
                InitApp.Register_LinkServer = true;
                AndroidBack.nextScene(GO[2]);
            }
            else
            {
                InitApp.LogReTipLabel = (string)Backlogs["msg"];
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }

        }
    }
    
}
