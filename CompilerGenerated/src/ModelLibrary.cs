/*
 * Fills a model-library panel with three server lists: ad banners, product categories and
 * recommended models. Each list is fetched by its own coroutine, which posts the language flag,
 * parses the JSON reply with MiniJSON and builds NGUI children from prefabs held in the GO, Ad,
 * Type and Model arrays. OnEnable starts the three fetches only on the named panel, and only when
 * the stored-time check or the language-mode flag calls for it; otherwise it hands layout straight
 * to RefreshData. refreshData sets refreshFlag and reruns the same fetches, so each coroutine
 * first clears its old children. getRecomModel closes every cycle: it stores the fetch time, hides
 * the loading object and reinitialises RefreshData.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using MiniJSON;

[Serializable]
public class ModelLibrary : MonoBehaviour
{
	/// <summary>
	/// Scene objects used by index: 9 is the clipped scroll panel passed to RefreshData with 10, 0
	/// and 7 are placed below the model rows, 2, 4 and 5 are emptied before a rebuild, and 8 is
	/// hidden on disable.
	/// </summary>
	public GameObject[] GO;
	/// <summary>
	/// Slot 0 is the parent of the category tiles, 1 the large-tile prefab and 2 the small-tile
	/// prefab.
	/// </summary>
	public GameObject[] Type;
	/// <summary>
	/// Slot 0 is the grid of rows, 1 the row prefab and 2 the per-model item prefab.
	/// </summary>
	public GameObject[] Model;
	/// <summary>
	/// Slot 0 holds the banners and 1 is their prefab; slot 2 holds one toggle per banner and 3 is
	/// the toggle prefab.
	/// </summary>
	public GameObject[] Ad;
	/// <summary>
	/// Raw text of the last successful ad response.
	/// </summary>
	public String jsonData;
	/// <summary>
	/// True only between refreshData and the end of getRecomModel. While it is true, each fetch
	/// clears its container first and getRecomModel ends the pull-down.
	/// </summary>
	public Boolean refreshFlag;

	public virtual void OnEnable()
	{
		String gameName = name;
		// Every other instance of this component skips the loading logic.
		if (gameName == "cjh_ModelLibrary_Panel")
			if ((LanralorPublic.compareTime("refreshTime_ModelLibrary") || InitApp.Langu_Mode))
			{
				// Before fetching, the scroll panel is reset to y 5 with a 640 x 950 clip and zero
				// vertical offset, and the loading object is shown. Langu_Mode is cleared, so a
				// later enable refetches only if the time check asks for it.
				LanralorPublic.loadDataFlag = true;
				InitApp.Langu_Mode = false;
				refreshFlag = false;
				Vector3 position = GO[9].transform.localPosition;
				position.y = 5;
				GO[9].transform.localPosition = position;
				((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipRange = new Vector4(0, 0, 640, 950);
				Vector2 offset = ((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipOffset;
				offset.y = 0;
				((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipOffset = offset;
				NGUITools.SetActiveSelf(InitApp.static_GameOb[12], true);
				// The three requests run at the same time and may finish in any order.
				StartCoroutine_Auto(getAd(RuntimeServices.op_Addition(InitApp.Model_account, "app/ad")));
				StartCoroutine_Auto(getType(RuntimeServices.op_Addition(InitApp.Model_account, "app/productType")));
				StartCoroutine_Auto(getRecomModel(RuntimeServices.op_Addition(InitApp.Model_account, "app/models")));
			}
			else RefreshData.initModelLibrary(gameObject, GO[9], GO[10], 5, 37);
	}

	public virtual IEnumerator getAd(String _Url)
	{
		// On a refresh, the old banners are removed before the new ones are added.
		if (refreshFlag) destroy(Ad[0]);
		WWWForm adForm = new WWWForm();
		adForm.AddField("country", LanralorPublic.languageFlag);
		// The form's own headers and body are passed explicitly, so the request is sent as a POST.
		Hashtable headers1 = adForm.headers;
		byte[] rawData1 = adForm.data;
		WWW adWww = new WWW(_Url, rawData1, headers1);
		yield return adWww;
		// On failure, the shared load flags are set for the error message and nothing is rebuilt.
		if (adWww.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
			yield break;
		}
		Dictionary<String, System.Object> ru = Json.Deserialize(adWww.text) as Dictionary<String, System.Object>;
		List<System.Object> adList = ru["data"] as List<System.Object>;
		jsonData = adWww.text;
		InitApp.destroyItem(GO[4]);
		InitApp.destroyItem(GO[5]);
		for (int kk = 0; kk < adList.Count; kk++)
		{
			Dictionary<String, System.Object> adData = adList[kk] as Dictionary<String, System.Object>;
			GameObject adItem = NGUITools.AddChild(Ad[0], Ad[1]);
			SetData Cscs = ((SetData)adItem.GetComponent(typeof(SetData)));
			System.Object url = adData["url"];
			if (!(url is String)) url = RuntimeServices.Coerce(url, typeof(String));
			System.Object image = adData["image"];
			if (!(image is String)) image = RuntimeServices.Coerce(image, typeof(String));
			System.Object title = adData["name"];
			if (!(title is String)) title = RuntimeServices.Coerce(title, typeof(String));
			Cscs.setAdData((String)url, (String)image, (String)title);
			// Banners are laid out 640 apart, so kk = 2 sits at x 1280. Each banner gets a toggle,
			// and only the first toggle starts checked.
			adItem.transform.localPosition = new Vector3(640 * kk, 0, 0);
			adItem.name = "ModelLibrary_adItem";
			GameObject toggleItem = NGUITools.AddChild(Ad[2], Ad[3]);
			if (kk == 0) ((UIToggle)toggleItem.transform.GetComponent(typeof(UIToggle))).value = true;
		}
		((UIGrid)Ad[0].GetComponent(typeof(UIGrid))).repositionNow = true;
		((UIGrid)Ad[2].GetComponent(typeof(UIGrid))).repositionNow = true;
		// Releases the request once its text has been consumed.
		adWww.Dispose();
	}

	public virtual IEnumerator getType(String _Url)
	{
		if (refreshFlag) destroy(Type[0]);
		WWWForm Form = new WWWForm();
		Form.AddField("country", LanralorPublic.languageFlag);
		WWW typeWww = new WWW(_Url, Form);
		yield return typeWww;
		if (typeWww.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
			yield break;
		}
		Dictionary<String, System.Object> ru = Json.Deserialize(typeWww.text) as Dictionary<String, System.Object>;
		List<System.Object> typeList = ru["data"] as List<System.Object>;
		InitApp.destroyItem(GO[2]);
		int tileIndex = 0;
		int i = 0;
		while (i < typeList.Count)
		{
			Dictionary<String, System.Object> typeData = typeList[i] as Dictionary<String, System.Object>;
			// Only categories flagged "1" become tiles. tileIndex counts those tiles, not the loop
			// index.
			if (RuntimeServices.EqualityOperator(typeData["is_recommend"], "1"))
			{
				List<System.Object> typeOther = typeData["child"] as List<System.Object>;
				// The first recommended category gets the large tile, whose caption joins its
				// first three child names; later tiles join their first two (fewer if it has fewer).
				if (tileIndex == 0)
				{
					GameObject typeSecItem = NGUITools.AddChild(Type[0], Type[1]);
					string str = string.Empty;
					for (int j = 0; j < 3 && j < typeOther.Count; j++)
					{
						Dictionary<String, System.Object> typeOtherData = typeOther[j] as Dictionary<String, System.Object>;
						str = RuntimeServices.op_Addition(str, RuntimeServices.op_Addition(typeOtherData["name"], "  "));
					}
					SetData Cscs = ((SetData)typeSecItem.GetComponent(typeof(SetData)));
					System.Object typeName = typeData["name"];
					if (!(typeName is String)) typeName = RuntimeServices.Coerce(typeName, typeof(String));
					System.Object image = typeData["image_389_236"];
					if (!(image is String)) image = RuntimeServices.Coerce(image, typeof(String));
					Cscs.setTypeData(tileIndex, (String)typeName, str, (String)image);
					// The large tile has a fixed slot at the top left.
					typeSecItem.transform.localPosition = new Vector3(-98f, -153f, 0);
					typeSecItem.name = "ModelLibrary_TypeSecItem";
				}
				else
				{
					GameObject typeOthItem = NGUITools.AddChild(Type[0], Type[2]);
					string str = string.Empty;
					for (int k = 0; k < 2 && k < typeOther.Count; k++)
					{
						Dictionary<String, System.Object> typeOtherData = typeOther[k] as Dictionary<String, System.Object>;
						str = RuntimeServices.op_Addition(str, RuntimeServices.op_Addition(typeOtherData["name"], "  "));
					}
					// Small-tile captions are cut to 8 characters plus "...". For example, "Cars
					// Boats  " (13 characters) becomes "Cars  Bo...".
					if (UnityScript.Lang.Extensions.get_length(str) > 8) str = RuntimeServices.op_Addition(str.Substring(0, 8), "...");
					SetData Cscs = ((SetData)typeOthItem.GetComponent(typeof(SetData)));
					System.Object typeName = typeData["name"];
					if (!(typeName is String)) typeName = RuntimeServices.Coerce(typeName, typeof(String));
					System.Object image = typeData["image_194_236"];
					if (!(image is String)) image = RuntimeServices.Coerce(image, typeof(String));
					Cscs.setTypeData(tileIndex, (String)typeName, str, (String)image);
					// Tile 1 sits beside the large tile. Tiles from 2 on fill rows of three, 195
					// apart, with rows 238 apart starting at y -391. For example, tileIndex = 5 gives
					// column 0 and row 1, so the tile goes at (-195, -629). The division is
					// already an integer, so FloorToInt does not change the value.
					if (tileIndex == 1) typeOthItem.transform.localPosition = new Vector3(195, -153, 0);
					else typeOthItem.transform.localPosition = new Vector3(-195 + (tileIndex - 2) % 3 * 195,
								-391 - Mathf.FloorToInt((tileIndex - 2) / 3) * 238, 0);
					typeOthItem.name = "ModelLibrary_TypeSecItem";
				}
				tileIndex++;
			}
			i++;
		}
		typeWww.Dispose();
	}

	public virtual IEnumerator getRecomModel(String _Url)
	{
		if (refreshFlag) destroy(Model[0]);
		WWWForm Form = new WWWForm();
		Form.AddField("country", LanralorPublic.languageFlag);
		// Requests page size 21 with order type 4; the reply's "product" list is used, not "data".
		Form.AddField("order_type", 4);
		Form.AddField("page_size", 21);
		WWW recomWww = new WWW(_Url, Form);
		yield return recomWww;
		if (recomWww.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
			yield break;
		}
		Dictionary<String, System.Object> ru = Json.Deserialize(recomWww.text) as Dictionary<String, System.Object>;
		List<System.Object> modelList = ru["product"] as List<System.Object>;
		InitApp.destroyItem(Model[0]);
		// Models are grouped three per row; a remainder of 1 or 2 fills a last, shorter row.
		for (int i = 0; i < (modelList.Count + 2) / 3; i++)
		{
			GameObject threeModelItem = NGUITools.AddChild(Model[0], Model[1]);
			threeModelItem.name = "ModelList_ThreeModel";
			for (int j = 0; j < 3 && i * 3 + j < modelList.Count; j++)
			{
				Dictionary<String, System.Object> threeModelData = modelList[i * 3 + j] as Dictionary<String, System.Object>;
				GameObject modelItem = NGUITools.AddChild(threeModelItem, Model[2]);
				SetData Cscs = ((SetData)modelItem.GetComponent(typeof(SetData)));
				System.Object id = threeModelData["id"];
				if (!(id is String)) id = RuntimeServices.Coerce(id, typeof(String));
				System.Object image = threeModelData["image_185_185"];
				if (!(image is String)) image = RuntimeServices.Coerce(image, typeof(String));
				System.Object modelName = threeModelData["name"];
				if (!(modelName is String)) modelName = RuntimeServices.Coerce(modelName, typeof(String));
				System.Object printCount = threeModelData["print_count"];
				if (!(printCount is String)) printCount = RuntimeServices.Coerce(printCount, typeof(String));
				Cscs.SetModelListDataOne((String)id, (String)image, (String)modelName, (String)printCount);
				// The three items in a row sit at x -198, 0 and 198.
				modelItem.transform.localPosition = new Vector3(-198 + (j % 3) * 198, 0, 0);
				modelItem.name = "ModelLibrary_RecommendModel";
			}
			((UIGrid)Model[0].GetComponent(typeof(UIGrid))).repositionNow = true;
			NGUITools.SetActiveSelf(GO[0], true);
			// The footer goes below the last row. For example, 21 models make 7 rows, so y = -7 *
			// 252 - 630 = -2394, and GO[7] sits 40 lower at -2434. These lines run inside the row
			// loop, so with no models they never run and both objects stay as they were.
			GO[0].transform.localPosition = new Vector3(0, -((modelList.Count + 2) / 3) * 252 - 630, 0);
			NGUITools.SetActiveSelf(GO[7], true);
			GO[7].transform.localPosition = new Vector3(0, -((modelList.Count + 2) / 3) * 252 - 630 - 40, 0);
		}
		recomWww.Dispose();
		// Saved under the same key that OnEnable passes to compareTime, so that check can see when
		// this fetch last completed.
		PlayerPrefs.SetInt("refreshTime_ModelLibrary", LanralorPublic.getTimeStamp());
		NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
		// Runs after every model fetch, whether started by OnEnable or by refreshData.
		RefreshData.initModelLibrary(gameObject, GO[9], GO[10], 5, 37);
		if (refreshFlag)
		{
			// The pull-down is ended only on a refresh, and the flag is cleared only after all
			// three coroutines have already read it at their start.
			RefreshData.refreshDownEnd();
			refreshFlag = false;
		}
	}

	/// <summary>
	/// Hides GO[8] and the loading object when the named panel closes, so neither stays visible
	/// while the panel is off.
	/// </summary>
	public virtual void OnDisable()
	{
		String gameName = name;
		if (gameName == "cjh_ModelLibrary_Panel")
		{
			NGUITools.SetActiveSelf(GO[8], false);
			NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
		}
	}

	public virtual void refreshData()
	{
		// The flag must be set before the coroutines start, because each reads it at its first
		// step. Unlike OnEnable, this path does not reset the scroll panel.
		refreshFlag = true;
		StartCoroutine_Auto(getAd(RuntimeServices.op_Addition(InitApp.Model_account, "app/ad")));
		StartCoroutine_Auto(getType(RuntimeServices.op_Addition(InitApp.Model_account, "app/productType")));
		StartCoroutine_Auto(getRecomModel(RuntimeServices.op_Addition(InitApp.Model_account, "app/models")));
	}

	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, so childCount stays the same during
	/// this loop and every child is visited.
	/// </summary>
	public virtual void destroy(GameObject Grid)
	{
		for (int childs = 0; childs < Grid.transform.childCount; childs++)
		{
			GameObject.Destroy(Grid.transform.GetChild(childs).gameObject);
		}
	}

	/// <summary>
	/// Empty.
	/// </summary>
	public virtual void Main()
	{
	}
}
