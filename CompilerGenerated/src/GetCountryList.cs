/*
 * Fills GO with one Prefab instance per country returned by the server each time the object is
 * enabled, and empties it when disabled. GetData parses the JSON array, hands each entry's
 * country, "+"-prefixed mobile prefix and id to its SetCountry component, then flags GO's UIGrid
 * to lay the children out again.
 */
using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GetCountryList : MonoBehaviour
{
    public GameObject GO;
    public GameObject Prefab;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnEnable()
    {
        var Url = InitApp.User_account + "app/countryMobile";
        StartCoroutine(GetData(Url));
    }

    public virtual IEnumerator GetData(String Url)
    {
        WWW www = new WWW(Url);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            yield break;
        }
        var ViewThumbList = MiniJSON.Json.Deserialize(www.text) as List<object>;
        for (var A = 0; A < ViewThumbList.Count; A++)
        {
            var item = ViewThumbList[A] as Dictionary<string, object>;
            var Item = NGUITools.AddChild(GO, Prefab);
            var SetCountry = Item.GetComponent<SetCountry>();
            SetCountry.setData(Convert.ToString(item["country"]),
                "+" + item["mobile_prefix"],
                Convert.ToString(item["id"]));
        }

        GO.GetComponent<UIGrid>().repositionNow = true;
    }

    public virtual void OnDisable()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and indexing by i reaches every child.
        for (var i = 0; i < GO.transform.childCount; i++)
            UnityEngine.Object.Destroy(GO.transform.GetChild(i).gameObject);
    }

    public virtual void Main()
    {
    }
}
