/*
 * Reads the device position with Unity's location service, stores it in InitApp, then posts it to
 * the server to resolve a city and province. OnEnable starts StartGPS, which waits for the service
 * and writes status text into the labels in GO[0] and GO[1]. After a fix and a 100-second pause it
 * starts GetAddress. GetAddress stores the returned city and province in InitApp, or the server
 * message when errorCode is nonzero.
 */
using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GetGPS : MonoBehaviour
{
    public String gps_info;
    public GameObject[] GO;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnEnable()
    {
        GO[0].GetComponent<UILabel>().text = Localization.Get("Start");
        StartCoroutine(StartGPS());
        // StartCoroutine runs StartGPS up to its first yield before returning, so these lines see
        // only that much progress, and GO[0] ends up showing the city already held in InitApp.
        print("gps_info" + gps_info);
        GO[0].GetComponent<UILabel>().text = InitApp.city;
    }

    public virtual IEnumerator StartGPS()
    {
        if (!Input.location.isEnabledByUser)
        {
            gps_info = "isEnabledByUser value is:" + Input.location.isEnabledByUser + " Please turn on the GPS";
            GO[0].GetComponent<UILabel>().text = Localization.Get("Location_services_not_enabled");
        }

        Input.location.Start(10, 10);
        var maxWait = 20;
        // With maxWait at 20 and one second per pass, the service is polled at most 20 times; once
        // maxWait reaches 0 the check below reports a time out.
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            GO[1].GetComponent<UILabel>().text = Localization.Get("State") + Input.location.status;
            GO[0].GetComponent<UILabel>().text = Localization.Get("Synergy") + maxWait;
            yield return new WaitForSeconds(1);
            maxWait--;
        }

        if (maxWait < 1)
        {
            gps_info = "Init GPS service time out";
            GO[1].GetComponent<UILabel>().text = Localization.Get("State") + gps_info;
            yield break;
        }

        if (Input.location.status == LocationServiceStatus.Failed)
        {
            gps_info = "Unable to determine device location";
            yield break;
        }
        else
        {
            gps_info = "N:" + Input.location.lastData.latitude + " E:" + Input.location.lastData.longitude;
            // Appending string.Empty turns the float coordinates into strings, the form GetAddress
            // sends as lat and long.
            InitApp.GPS_Lat = Input.location.lastData.latitude + string.Empty;
            InitApp.GPS_Lon = Input.location.lastData.longitude + string.Empty;
            GO[1].GetComponent<UILabel>().text = Localization.Get("State") + gps_info;
            gps_info = gps_info + " Time:" + Input.location.lastData.timestamp;
            yield return new WaitForSeconds(100);
        }

        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        StartCoroutine(GetAddress(InitApp.GPS_Lat, InitApp.GPS_Lon));
    }

    public virtual void StopGPS()
    {
        Input.location.Stop();
    }

    public virtual IEnumerator GetAddress(String Lat, String Lon)
    {
        WWWForm form = new WWWForm();
        form.AddField("long", Lon);
        form.AddField("lat", Lat);
        form.AddField("country", LanralorPublic.languageFlag);
        var url = InitApp.User_account + "app/locatCity";
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            InitApp.Errorbool = true;
            InitApp.TipLabel = Localization.Get("Request_an_error_return");
        }
        else
        {
            print("NoError");
            AndroidBack.BackScene();
            var Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;

            // An errorCode of 0 selects the success branch; any other value keeps the server's msg
            // and shows the object in slot 1.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
            {
                InitApp.city = Convert.ToString(Backlogs["city"]);
                InitApp.province = Convert.ToString(Backlogs["province"]);
            }
            else
            {
                InitApp.LogReTipLabel = Convert.ToString(Backlogs["msg"]);
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }
        }
    }

    public virtual void Main()
    {
    }
}
