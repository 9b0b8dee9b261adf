/*
 * Stores a product's StlId, taken by parseData from the "id" entry of a parsed JSON dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class Product : UnityEngine.MonoBehaviour {
public string StlId;
public string name;
public Product() {
}
public void parseData(System.Collections.Generic.Dictionary<string, object> IPrintData) {
StlId = (string)IPrintData["id"];
}
public void Main() {}
}
