/*
 * Fills a model detail panel from one server request. OnEnable clears the previous content and
 * starts getModelStlInfo, which posts the model id and language with the session cookie and parses
 * the JSON reply. It hands the parts of that reply to setModelInfo, setModelComponent, setComment
 * and setPerLike. setModelComponent calls setPic once per attachment, so the picture strip and its
 * indicator row grow in step with the attachment list. The counters modelComponentCount and
 * itemWidth carry layout state between these methods and are reset before each load, while
 * refreshLike reruns the same request with refreshLikeFlag set so that only the like rows are
 * rebuilt.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

[Serializable]
public class ModelInfoSTL : MonoBehaviour
{
	public GameObject[] GO;

	/// <summary>
	/// Label holders filled by setModelInfo, in this order: name, price, like count, comment count,
	/// print count and create time.
	/// </summary>
	public GameObject[] modeInfo;

	/// <summary>
	/// Index 0 receives the avatar download, 1 to 3 are labels, 4 is the like toggle, and 5 and 6
	/// are collect toggles that are always set together.
	/// </summary>
	public GameObject[] userInfo;

	/// <summary>
	/// Index 0 is the UIGrid parent of the component rows and index 1 is the row template cloned
	/// into it.
	/// </summary>
	public GameObject[] modelComponent;

	/// <summary>
	/// Counts the rows setModelComponent added in this load. It stays 0 when the model has a single
	/// attachment, and the vertical offsets in setModelComponent and setComment are derived from
	/// it.
	/// </summary>
	private int modelComponentCount;

	public GameObject[] comment;

	/// <summary>
	/// Index 0 is the picture grid, which also carries UICenterOnChild. Index 1 is the picture
	/// template, index 2 the indicator grid and index 3 the indicator template.
	/// </summary>
	public GameObject[] pic;

	public GameObject[] perLike;

	/// <summary>
	/// Running horizontal offset for the like rows. setPerLike only adds to it, so it must be
	/// zeroed before rows are rebuilt.
	/// </summary>
	public int itemWidth;

	/// <summary>
	/// stlUrl and stlId are set only when the model has exactly one attachment.
	/// </summary>
	public string stlUrl;

	public string modelId;

	public string stlId;

	/// <summary>
	/// Replaced by the params dictionary of a single attachment. It keeps its earlier value when
	/// there are several attachments.
	/// </summary>
	public Dictionary<string, object> _WebD;

	public string User_UID;

	public string Model_UserID;

	public string Stl_ImageURl;

	public string Stl_Name;

	/// <summary>
	/// When true, getModelStlInfo skips everything but the like rows, and setPerLike clears it
	/// again when it finishes.
	/// </summary>
	public bool refreshLikeFlag;

	public GameObject[] serialImage;

	/// <summary>
	/// Attachment count as text. Update hides the page counter only for "1".
	/// </summary>
	public string NumCount;

	public ModelInfoSTL()
	{
		stlUrl = string.Empty;
		modelId = string.Empty;
		stlId = string.Empty;
		_WebD = new Dictionary<string, object>();
		User_UID = string.Empty;
		Model_UserID = string.Empty;
		Stl_ImageURl = string.Empty;
		Stl_Name = string.Empty;
		NumCount = "0";
	}

	/// <summary>
	/// Loads only when this object carries the panel name shown and InitApp.ModelInfoStlFlag is
	/// set. Otherwise it sets the flag, so the next enable does load.
	/// </summary>
	public virtual void OnEnable()
	{
		string panelName = base.name;
		if (panelName == "garvevik_ModelInfo_STL_Panel" && InitApp.ModelInfoStlFlag)
		{
			print("========获取模型数据=======");
			refreshLikeFlag = false;
			// Old rows are removed first, because every setter below appends children rather than
			// replacing them.
			destroyData();
			LanralorPublic.loadDataFlag = true;
			// Vector2 is a value type, so the changed offset has to be written back for the reset
			// of x to take effect.
			Vector2 clipOffset = ((UIPanel)GO[12].GetComponent(typeof(UIPanel))).clipOffset;
			clipOffset.x = 0;
			((UIPanel)GO[12].GetComponent(typeof(UIPanel))).clipOffset = clipOffset;
			GO[12].transform.localPosition = new Vector3(0f, 292f, 0f);
			// When the centered picture is past the first one, the spring target x is also zeroed,
			// so the strip settles back at the start.
			if (pic[0].GetComponent<UICenterOnChild>().Num > 0)
			{
				GO[12].GetComponent<SpringPanel>().target.x = 0;
			}
			NGUITools.SetActiveSelf(InitApp.static_GameOb[12], true);
			// Both counters accumulate across setModelComponent and setPerLike calls, so they
			// start from zero for a new model.
			modelComponentCount = 0;
			itemWidth = 0;
			StartCoroutine_Auto(getModelStlInfo(RuntimeServices.op_Addition(InitApp.Model_account, "app/view")));
		}
		else
		{
			InitApp.ModelInfoStlFlag = true;
		}
	}

	/// <summary>
	/// Shows Num plus one over NumCount each frame. For example, Num 1 with NumCount "3" gives
	/// "2/3".
	/// </summary>
	public virtual void Update()
	{
		if (NumCount != "1")
		{
			NGUITools.SetActiveSelf(serialImage[0].transform.parent.gameObject, true);
			serialImage[0].GetComponent<UILabel>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition((pic[0].GetComponent<UICenterOnChild>().Num + 1).ToString(), "/"), NumCount);
		}
		else
		{
			NGUITools.SetActiveSelf(serialImage[0].transform.parent.gameObject, false);
		}
	}

	/// <summary>
	/// Posts id and country as a form. The Cookie header is added to the form's own headers before
	/// the request is built.
	/// </summary>
	public virtual IEnumerator getModelStlInfo(string _Url)
	{
		print(RuntimeServices.op_Addition("------url-----", _Url));
		WWWForm form = new WWWForm();
		form.AddField("id", LanralorPublic.modelId);
		form.AddField("country", LanralorPublic.languageFlag);
		Hashtable headers = form.headers;
		byte[] data = form.data;
		headers["Cookie"] = RuntimeServices.op_Addition(RuntimeServices.op_Addition("PHPSESSID=", InitApp.User_PHPSESSID), ";");
		WWW www = new WWW(_Url, data, headers);
		// Suspends the coroutine until the request completes.
		yield return www;
		// On a failed request the shared loading flags are set and nothing on the panel is filled.
		if (www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
			yield break;
		}
		print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(_Url, "======"), www.text));
		// The reply must be a JSON object. Its "data", "attachments", "comments", "myalbums" and
		// "userlikes" keys are read with the indexer, so each must be present.
		Dictionary<string, object> RuData = Json.Deserialize(www.text) as Dictionary<string, object>;
		Dictionary<string, object> Data = RuData["data"] as Dictionary<string, object>;
		www.Dispose();
		// A like refresh leaves the model, component and comment content from the previous load in
		// place.
		if (!refreshLikeFlag)
		{
			setModelInfo(Data);
			List<object> modelComponentList = RuData["attachments"] as List<object>;
			User_UID = Data["uid"].ToString();
			Model_UserID = Data["user_id"].ToString();
			modelId = Data["id"].ToString();
			object modelName = Data["name"];
			// Boo's Coerce converts non-string JSON values, such as numbers, to strings before the
			// cast.
			if (!(modelName is string))
			{
				modelName = RuntimeServices.Coerce(modelName, typeof(string));
			}
			setModelComponent((string)modelName, modelComponentList);
			// Set after the rows exist, so Update starts showing the page counter with the final
			// count.
			NumCount = modelComponentList.Count.ToString();
			List<object> CommentList = RuData["comments"] as List<object>;
			object albums = RuData["myalbums"];
			if (!(albums is List<object>))
			{
				albums = RuntimeServices.Coerce(albums, typeof(List<object>));
			}
			InitApp.myAlbumList = (List<object>)albums;
			// With no comments the section is hidden and GO[1] returns to the origin. Otherwise
			// setComment positions GO[1] itself.
			if (CommentList.Count > 0)
			{
				NGUITools.SetActiveSelf(GO[2], true);
				setComment(CommentList);
			}
			else
			{
				GO[1].transform.localPosition = new Vector3(0f, 0f, 0f);
				NGUITools.SetActiveSelf(GO[2], false);
			}
		}
		// Runs on both a full load and a like refresh, but setPerLike only appends rows and keeps
		// adding to itemWidth, so a like refresh (refreshLike, ButtonOnclick's like) clears the
		// earlier like rows and resets itemWidth before it starts.
		List<object> PerLikeList = RuData["userlikes"] as List<object>;
		setPerLike(PerLikeList);
	}

	/// <summary>
	/// Removes the existing like rows and zeroes the width before requesting again. The flag then
	/// limits the reply handling to likes.
	/// </summary>
	public virtual void refreshLike()
	{
		InitApp.destroyItem(perLike[0]);
		itemWidth = 0;
		refreshLikeFlag = true;
		StartCoroutine_Auto(getModelStlInfo(RuntimeServices.op_Addition(InitApp.Model_account, "app/view")));
	}

	/// <summary>
	/// Each field is coerced to string before it goes into its label. comment_count is the one
	/// field that uses ToString instead.
	/// </summary>
	public virtual void setModelInfo(Dictionary<string, object> data)
	{
		UILabel nameLabel = (UILabel)modeInfo[0].GetComponent(typeof(UILabel));
		object nameValue = data["name"];
		if (!(nameValue is string))
		{
			nameValue = RuntimeServices.Coerce(nameValue, typeof(string));
		}
		nameLabel.text = (string)nameValue;
		UILabel priceLabel = (UILabel)modeInfo[1].GetComponent(typeof(UILabel));
		object priceValue = data["price"];
		if (!(priceValue is string))
		{
			priceValue = RuntimeServices.Coerce(priceValue, typeof(string));
		}
		priceLabel.text = (string)priceValue;
		UILabel likeCountLabel = (UILabel)modeInfo[2].GetComponent(typeof(UILabel));
		object likeCountValue = data["like_count"];
		if (!(likeCountValue is string))
		{
			likeCountValue = RuntimeServices.Coerce(likeCountValue, typeof(string));
		}
		likeCountLabel.text = (string)likeCountValue;
		((UILabel)modeInfo[3].GetComponent(typeof(UILabel))).text = data["comment_count"].ToString();
		UILabel printCountLabel = (UILabel)modeInfo[4].GetComponent(typeof(UILabel));
		object printCountValue = data["print_count"];
		if (!(printCountValue is string))
		{
			printCountValue = RuntimeServices.Coerce(printCountValue, typeof(string));
		}
		printCountLabel.text = (string)printCountValue;
		UILabel createTimeLabel = (UILabel)modeInfo[5].GetComponent(typeof(UILabel));
		object createTimeValue = data["create_time"];
		if (!(createTimeValue is string))
		{
			createTimeValue = RuntimeServices.Coerce(createTimeValue, typeof(string));
		}
		createTimeLabel.text = (string)createTimeValue;
		GameObject avatarObject = userInfo[0];
		object avatarUrl = data["user_image_32_32"];
		if (!(avatarUrl is string))
		{
			avatarUrl = RuntimeServices.Coerce(avatarUrl, typeof(string));
		}
		// The avatar is fetched by a separate coroutine, so it can appear after the labels are
		// filled.
		StartCoroutine_Auto(InitApp.wwwIMG(avatarObject, (string)avatarUrl));
		UILabel userNameLabel = (UILabel)userInfo[1].GetComponent(typeof(UILabel));
		object userNameValue = data["username"];
		if (!(userNameValue is string))
		{
			userNameValue = RuntimeServices.Coerce(userNameValue, typeof(string));
		}
		userNameLabel.text = (string)userNameValue;
		UILabel userLevelLabel = (UILabel)userInfo[2].GetComponent(typeof(UILabel));
		object userLevelValue = data["user_level"];
		if (!(userLevelValue is string))
		{
			userLevelValue = RuntimeServices.Coerce(userLevelValue, typeof(string));
		}
		userLevelLabel.text = (string)userLevelValue;
		UILabel integralLabel = (UILabel)userInfo[3].GetComponent(typeof(UILabel));
		object integralValue = data["user_integral"];
		if (!(integralValue is string))
		{
			integralValue = RuntimeServices.Coerce(integralValue, typeof(string));
		}
		integralLabel.text = (string)integralValue;
		// ToBool turns the JSON value into a bool, which is mirrored both into
		// InitApp.modelInfoLike and onto the toggle.
		if (RuntimeServices.ToBool(data["is_like"]))
		{
			InitApp.modelInfoLike = true;
			((UIToggle)userInfo[4].GetComponent(typeof(UIToggle))).value = true;
		}
		else
		{
			InitApp.modelInfoLike = false;
			((UIToggle)userInfo[4].GetComponent(typeof(UIToggle))).value = false;
		}
		// The collect state goes to InitApp.modelInfoCollect and to both collect toggles.
		if (RuntimeServices.ToBool(data["is_collect"]))
		{
			InitApp.modelInfoCollect = true;
			((UIToggle)userInfo[5].GetComponent(typeof(UIToggle))).value = true;
			((UIToggle)userInfo[6].GetComponent(typeof(UIToggle))).value = true;
		}
		else
		{
			InitApp.modelInfoCollect = false;
			((UIToggle)userInfo[5].GetComponent(typeof(UIToggle))).value = false;
			((UIToggle)userInfo[6].GetComponent(typeof(UIToggle))).value = false;
		}
	}

	/// <summary>
	/// With several attachments each one becomes a selectable row. With exactly one, its data is
	/// stored in fields instead. In both cases every attachment gets a picture through setPic.
	/// </summary>
	public virtual void setModelComponent(string modelName, List<object> modelComponentList)
	{
		for (int i = 0; i < modelComponentList.Count; i++)
		{
			Dictionary<string, object> component = modelComponentList[i] as Dictionary<string, object>;
			Dictionary<string, object> componentParams = component["params"] as Dictionary<string, object>;
			if (modelComponentList.Count > 1)
			{
				GameObject item = NGUITools.AddChild(modelComponent[0], modelComponent[1]);
				string itemName = string.Empty;
				// Names longer than 8 characters are cut to 7 characters, then the part number and
				// "..." are appended. "Dragonfly", part 2, becomes "Dragonf2...", while "Vase",
				// part 1, becomes "Vase1".
				if (modelName.Length > 8)
				{
					itemName = RuntimeServices.op_Addition(RuntimeServices.op_Addition(modelName.Substring(0, 7), (i + 1).ToString()), "...");
				}
				else
				{
					itemName = RuntimeServices.op_Addition(modelName, (i + 1).ToString());
				}
				SetData setData = (SetData)item.GetComponent(typeof(SetData));
				object imageValue = component["image_60_60"];
				if (!(imageValue is string))
				{
					imageValue = RuntimeServices.Coerce(imageValue, typeof(string));
				}
				string imageUrl = (string)imageValue;
				object stlValue = component["stl"];
				if (!(stlValue is string))
				{
					stlValue = RuntimeServices.Coerce(stlValue, typeof(string));
				}
				string stlPath = (string)stlValue;
				object idValue = component["id"];
				if (!(idValue is string))
				{
					idValue = RuntimeServices.Coerce(idValue, typeof(string));
				}
				string uid = (string)idValue;
				object iconValue = component["image_48_48"];
				if (!(iconValue is string))
				{
					iconValue = RuntimeServices.Coerce(iconValue, typeof(string));
				}
				string iconUrl = (string)iconValue;
				object printCountValue = component["print_count"];
				if (!(printCountValue is string))
				{
					printCountValue = RuntimeServices.Coerce(printCountValue, typeof(string));
				}
				setData.setModelComponent(imageUrl, stlPath, uid, itemName, iconUrl, (string)printCountValue, componentParams);
				modelComponentCount++;
				item.name = "modelComponentItem";
			}
			else
			{
				// Single attachment: no row is created and modelComponentCount stays 0.
				_WebD = componentParams;
				object stlValue = component["stl"];
				if (!(stlValue is string))
				{
					stlValue = RuntimeServices.Coerce(stlValue, typeof(string));
				}
				stlUrl = (string)stlValue;
				object idValue = component["id"];
				if (!(idValue is string))
				{
					idValue = RuntimeServices.Coerce(idValue, typeof(string));
				}
				stlId = (string)idValue;
				object imageValue = component["image_60_60"];
				if (!(imageValue is string))
				{
					imageValue = RuntimeServices.Coerce(imageValue, typeof(string));
				}
				Stl_ImageURl = (string)imageValue;
				Stl_Name = modelName;
			}
			object picUrl = component["image_640_380"];
			if (!(picUrl is string))
			{
				picUrl = RuntimeServices.Coerce(picUrl, typeof(string));
			}
			setPic((string)picUrl, i);
		}
		((UIGrid)pic[0].GetComponent(typeof(UIGrid))).repositionNow = true;
		((UIGrid)pic[2].GetComponent(typeof(UIGrid))).repositionNow = true;
		// GO[7] is shown only for a single-attachment model.
		if (modelComponentList.Count > 1)
		{
			NGUITools.SetActiveSelf(GO[7], false);
			((UIGrid)pic[0].GetComponent(typeof(UIGrid))).repositionNow = true;
			((UIGrid)modelComponent[0].GetComponent(typeof(UIGrid))).repositionNow = true;
		}
		else
		{
			NGUITools.SetActiveSelf(GO[7], true);
		}
		// Offsets follow the row count. Three rows put GO[0] at y -395 and GO[8] at -470, while a
		// single attachment (count 0) gives -125 and -200.
		GO[0].transform.localPosition = new Vector3(0f, (float)(-215 - 90 * (modelComponentCount - 1)), 0f);
		GO[8].transform.localPosition = new Vector3(0f, (float)(-200 - 90 * modelComponentCount), 0f);
	}

	/// <summary>
	/// Appends one row per comment to the comment grid, then offsets GO[1] by 90 per component row
	/// beyond the first. Three rows give y -180, and a count of 0 gives +90.
	/// </summary>
	public virtual void setComment(List<object> commentList)
	{
		for (int i = 0; i < commentList.Count; i++)
		{
			GameObject item = NGUITools.AddChild(comment[0], comment[1]);
			Dictionary<string, object> commentData = commentList[i] as Dictionary<string, object>;
			SetData setData = (SetData)item.GetComponent(typeof(SetData));
			object userIdValue = commentData["user_id"];
			if (!(userIdValue is string))
			{
				userIdValue = RuntimeServices.Coerce(userIdValue, typeof(string));
			}
			string ub = (string)userIdValue;
			object userNameValue = commentData["username"];
			if (!(userNameValue is string))
			{
				userNameValue = RuntimeServices.Coerce(userNameValue, typeof(string));
			}
			string nick = (string)userNameValue;
			object userImageValue = commentData["userimage"];
			if (!(userImageValue is string))
			{
				userImageValue = RuntimeServices.Coerce(userImageValue, typeof(string));
			}
			string image_url = (string)userImageValue;
			object contentValue = commentData["content"];
			if (!(contentValue is string))
			{
				contentValue = RuntimeServices.Coerce(contentValue, typeof(string));
			}
			string content = (string)contentValue;
			object createTimeValue = commentData["create_time"];
			if (!(createTimeValue is string))
			{
				createTimeValue = RuntimeServices.Coerce(createTimeValue, typeof(string));
			}
			setData.setComment(ub, nick, image_url, content, (string)createTimeValue);
			item.name = "commentItem";
		}
		((UIGrid)comment[0].GetComponent(typeof(UIGrid))).repositionNow = true;
		GO[1].transform.localPosition = new Vector3(0f, (float)(-90 * (modelComponentCount - 1)), 0f);
	}

	/// <summary>
	/// Lays the like rows out left to right from x -245. Each row's collider matches its label
	/// width, and the next row starts 20 units after it. Widths of 100 and 80 place the rows at
	/// -245 and -125 and leave itemWidth at 200.
	/// </summary>
	public virtual void setPerLike(List<object> PerLikeList)
	{
		for (int i = 0; i < PerLikeList.Count; i++)
		{
			Dictionary<string, object> likeData = PerLikeList[i] as Dictionary<string, object>;
			GameObject item = NGUITools.AddChild(perLike[0], perLike[1]);
			SetData setData = (SetData)item.GetComponent(typeof(SetData));
			object userIdValue = likeData["user_id"];
			if (!(userIdValue is string))
			{
				userIdValue = RuntimeServices.Coerce(userIdValue, typeof(string));
			}
			string ub = (string)userIdValue;
			object userNameValue = likeData["username"];
			if (!(userNameValue is string))
			{
				userNameValue = RuntimeServices.Coerce(userNameValue, typeof(string));
			}
			setData.setPerLike(ub, (string)userNameValue);
			((BoxCollider)item.GetComponent(typeof(BoxCollider))).size = new Vector3((float)((UILabel)item.GetComponent(typeof(UILabel))).width, 60f, 1f);
			((BoxCollider)item.GetComponent(typeof(BoxCollider))).center = new Vector3(0f, 0f, 0f);
			item.transform.localPosition = new Vector3((float)(-245 + itemWidth), 0f, 0f);
			itemWidth += ((UILabel)item.GetComponent(typeof(UILabel))).width + 20;
		}
		// Clearing the flag here means the next load without refreshLike fills the whole panel
		// again.
		refreshLikeFlag = false;
	}

	/// <summary>
	/// Adds one picture and one indicator per call. Only the indicator for index 0 starts switched
	/// on.
	/// </summary>
	public virtual void setPic(string _Url, int i)
	{
		GameObject picItem = NGUITools.AddChild(pic[0], pic[1]);
		GameObject indicatorItem = NGUITools.AddChild(pic[2], pic[3]);
		if (i == 0)
		{
			((UIToggle)indicatorItem.transform.GetComponent(typeof(UIToggle))).value = true;
		}
		// The texture is filled asynchronously, so the picture may appear empty until its download
		// completes.
		AsyncImageDownload.Instance.SetAsyncImage(_Url, (UITexture)picItem.GetComponent(typeof(UITexture)));
		// Hides the InitApp.static_GameOb[12] object that OnEnable shows before the request.
		NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
	}

	/// <summary>
	/// Destroys the children of the content containers and scrolls GO[11] back to the top with a
	/// 640 by 965 clip range. It also clears the like toggle, so stale content does not show while
	/// the next reply is pending.
	/// </summary>
	public virtual void destroyData()
	{
		NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
		NGUITools.SetActiveSelf(serialImage[0].transform.parent.gameObject, false);
		InitApp.destroyItem(GO[3]);
		InitApp.destroyItem(GO[4]);
		InitApp.destroyItem(GO[5]);
		InitApp.destroyItem(GO[6]);
		InitApp.destroyItem(GO[9]);
		Vector3 localPosition = GO[11].transform.localPosition;
		localPosition.y = 0;
		GO[11].transform.localPosition = localPosition;
		((UIPanel)GO[11].GetComponent(typeof(UIPanel))).clipRange = new Vector4(0f, 0f, 640f, 965f);
		Vector2 clipOffset = ((UIPanel)GO[11].GetComponent(typeof(UIPanel))).clipOffset;
		clipOffset.y = 1;
		((UIPanel)GO[11].GetComponent(typeof(UIPanel))).clipOffset = clipOffset;
		((UIToggle)userInfo[4].GetComponent(typeof(UIToggle))).value = false;
	}
}
