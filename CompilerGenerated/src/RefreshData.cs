/*
 * Runs pull-to-refresh and load-more for NGUI scroll lists through static state that every screen
 * using it shares. A screen calls initData or initModelLibrary to store its thresholds, page
 * counters and owner, and that call also binds the scroll view's drag callbacks. While a drag is
 * active, Update samples the clip offset and updates the pull indicator. When the drag ends, that
 * offset chooses a reload, the next page or the last-page prompt, and modelFlag picks which
 * screen's refresh runs.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RefreshData : MonoBehaviour
{
	public GameObject[] GO;//数组：0-上拉加载行 1-提示框；
	/// <summary>
	/// Copied from GO in Awake so the static methods can reach the inspector objects. refreshUp and
	/// lastPage need it, and with several instances the last one to wake wins.
	/// </summary>
	[NonSerialized]
	public static GameObject[] static_GO;//静态数组：0-上拉加载行 1-提示框；
	[NonSerialized]
	public static UIScrollView mDrag;//UIScroll脚本
	[NonSerialized]
	public static GameObject UIScroll;//ScrollView 控件
	[NonSerialized]
	public static GameObject Grid;//table控件
	[NonSerialized]
	public static int page;//页码数：从1开始
	[NonSerialized]
	public static int pageCount;//总页数
	/// <summary>
	/// Only updated by Update while pullFalg is true, so the drag-end handlers compare their
	/// thresholds against the last value sampled during the drag.
	/// </summary>
	[NonSerialized]
	public static Vector2 clipOffset;//ScrollView的偏移量
	[NonSerialized]
	public static bool pullState;
	[NonSerialized]
	public static int arrowDownPar;//下拉箭头向下参数
	[NonSerialized]
	public static int arrowUpPar;//下拉箭头向上参数
	[NonSerialized]
	public static int refreshDownPar;//下拉刷新参数
	[NonSerialized]
	public static int refreshUpPar;//上拉刷新参数
	[NonSerialized]
	public static bool pullFalg;//下拉标志
	[NonSerialized]
	public static bool isRefresh;//是否正在刷新
	[NonSerialized]
	public static UIGrid grid;//列表
	[NonSerialized]
	public static GameObject ObjectItem;//物体
	[NonSerialized]
	public static GameObject RefreshDownItem;//下拉刷新物体
	[NonSerialized]
	public static GameObject RefreshUpItem;//上拉刷新物体
	[NonSerialized]
	public static GameObject mainPage;//页面
	[NonSerialized]
	public static bool downFlag;//页面向下移动，true
	/// <summary>
	/// Values 1 to 8 pick the screen component in setDownRefresh and setUpRefresh. Values 7 and 9
	/// also get their own rest positions, and 9 marks the model library set up by initModelLibrary.
	/// </summary>
	[NonSerialized]
	public static int modelFlag;//模型列表
	
	public void Awake()
	{
		static_GO = GO;
		pullFalg = false;
	}
	
	public void Update()
	{
		if (pullFalg == true) {
			clipOffset = mDrag.panel.clipOffset;
			
			// Example with arrowDownPar 10 and arrowUpPar 60: y 30 shows the flipped arrow with
			// the pull hint, and y 70 shows the upright arrow with the release hint. A y of 10 or
			// less, or exactly 60, leaves the indicator unchanged.
			if (!(clipOffset.y <= arrowDownPar) && !(clipOffset.y >= arrowUpPar)) {
				NGUITools.SetActiveSelf(RefreshDownItem, true);
				NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(0).gameObject, true);
				NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(1).gameObject, false);
				RefreshDownItem.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, -180);
				RefreshDownItem.transform.GetChild(2).GetComponent<UILabel>().text = Localization.Get("Drop_refresh");
			} else if (!(clipOffset.y <= arrowUpPar)) {
				NGUITools.SetActiveSelf(RefreshDownItem, true);
				NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(0).gameObject, true);
				NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(1).gameObject, false);
				RefreshDownItem.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, 0);
				RefreshDownItem.transform.GetChild(2).GetComponent<UILabel>().text = Localization.Get("Let_go_of_to_refresh");
			} 
			
		}
	}

	/// <summary>
	/// Stores one screen's thresholds and paging and rebinds the three scroll callbacks. Because
	/// the state is static, this replaces whatever an earlier screen set.
	/// </summary>
	public static void initData(GameObject main, GameObject UIScrollPanel, GameObject GridPanel, 
		int arrowDown, int arrowUp, int refreshDown, int refreshUp,
		GameObject refreshDownItem, int PageNum, int PageCount, int flag)
	{
		arrowDownPar = arrowDown;
		arrowUpPar = arrowUp;
		refreshDownPar = refreshDown;
		refreshUpPar = refreshUp;
		
		mainPage = main;

		page = PageNum;
		pageCount = PageCount;

		modelFlag = flag;
		UIScroll = UIScrollPanel;
		Grid = GridPanel;
		
		mDrag = UIScroll.GetComponent<UIScrollView>();
		
		RefreshDownItem = refreshDownItem;

		//方法1
		mDrag.onDragFinished = OnDragFinished;
		mDrag.onDragStarted = OnDragStarted;
		mDrag.onStoppedMoving = OnStoppedMoving;
	}

	/// <summary>
	/// Sets up mode 9. Only the arrow thresholds are stored, and page, pageCount and the refresh
	/// thresholds keep earlier values, which ModelLibraryFinished never reads.
	/// </summary>
	public static void initModelLibrary(GameObject main, GameObject UIScrollPanel, GameObject refreshDownItem,
		int arrowDown, int arrowUp)
	{
		mainPage = main;
		UIScroll = UIScrollPanel;
		RefreshDownItem = refreshDownItem;
		arrowDownPar = arrowDown;
		arrowUpPar = arrowUp;
		modelFlag = 9;

		mDrag = UIScroll.GetComponent<UIScrollView>();

		mDrag.onDragFinished = ModelLibraryFinished;
		mDrag.onDragStarted = OnDragStarted;
		mDrag.onStoppedMoving = OnStoppedMoving;
	}

	//模型库
	public static void ModelLibraryFinished()
	{
		print("=======clipOffset.y=======" + clipOffset.y);
		// Fixed limits are used here instead of refreshDownPar. Above 50 reloads, and between 0
		// and 50 (both exclusive) snaps the list to local y 5 with a zero clip offset. A y of 0 or
		// less, or exactly 50, only clears pullFalg.
		if (clipOffset.y > 50) {
			refreshDown();
			mainPage.GetComponent<ModelLibrary>().refreshData();
		}
		else if (clipOffset.y > 0 && clipOffset.y < 50) {
			float posY = 5;
			Vector3 tem_position = UIScroll.transform.localPosition;
			tem_position.y = posY;
			UIScroll.transform.localPosition = tem_position;
			
			float offsetY = 0;
			Vector2 temp_clipOffset = ((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset;
			temp_clipOffset.y = offsetY;
			((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset = temp_clipOffset;
			
		}
		pullFalg = false;
	}
	
	//手开始拉时候，调用
	public static void OnDragStarted()
	{
		pullFalg = true;
	}
	
	public static void OnStoppedMoving()
	{
		// Restores the executeFlag that OnDragFinished clears before loading the next page.
		if (modelFlag != 9) {
			UIScroll.GetComponent<UIScrollView>().executeFlag = true;
		}

		NGUITools.SetActiveSelf(RefreshDownItem, false);

		if (modelFlag != 9) {
			//我的数据
			if (UIScroll.transform.localPosition.y > -72 && (UIScroll.transform.localPosition.y < -45)) {
				print("=======测试拉动结束======");
				int posY = -42;
				Vector3 tem_position = UIScroll.transform.localPosition;
				tem_position.y = posY;
				UIScroll.transform.localPosition = tem_position;
				
				int offsetY = 0;
				Vector2 temp_clipOffset = ((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset;
				temp_clipOffset.y = offsetY;
				((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset = temp_clipOffset;
				
			}
		}
	}

	//停止拉动的时候调用
	public static void OnDragFinished()
	{
		NGUITools.SetActiveSelf(RefreshDownItem, false);
		//刷新数据
		if (clipOffset.y > refreshDownPar) {//下刷新
			page = 1;
			refreshDown();
			setDownRefresh(page);
		} else if (clipOffset.y < refreshUpPar && page < pageCount) {
			UIScroll.GetComponent<UIScrollView>().executeFlag = false;
			page ++;
			refreshUp(0);
			setUpRefresh(page);
		} else if (clipOffset.y < refreshUpPar && page == pageCount) {
			refreshUp(1);
			lastPage();
		}
		pullFalg = false;
	}
	
	//正在刷新
	public static void refreshDown()
	{
		NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(0).gameObject, false);
		NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(1).gameObject, true);
		RefreshDownItem.transform.GetChild(2).GetComponent<UILabel>().text = Localization.Get("Is_refreshing");
	}
	
	public static void refreshUp(int flag)
	{
		// Shows the load-more row. Flag 0 also raises the SpringPanel target by 60, and flag 1
		// leaves the position unchanged.
		NGUITools.SetActiveSelf(static_GO[0], true);
		if (flag == 0) {
			((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).target.y = ((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).target.y + 60;
		} 
	}

	//下拉刷新结束
	public static void refreshDownEnd()
	{
		// After a reload, mode 7 springs to -135 and mode 9 is placed at y 5 with a zero clip
		// offset (its spring target is also set to 5 if a SpringPanel exists). Other modes spring
		// to -42, so those branches expect a SpringPanel.
		NGUITools.SetActiveSelf(RefreshDownItem, false);
		if (modelFlag == 7) {//模型列表
			((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).target.y = -135;
			((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).enabled = true;
		} else if (modelFlag == 9 && ((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel)))) {//模型库
			print("=====111111====");
			int posY = 5;
			Vector3 tem_position = UIScroll.transform.localPosition;
			tem_position.y = posY;
			UIScroll.transform.localPosition = tem_position;
			((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).target.y = 5;
			
			int offsetY = 0;
			Vector2 temp_clipOffset = ((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset;
			temp_clipOffset.y = offsetY;
			((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset = temp_clipOffset;
			
			((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).enabled = true;
			
		} else if (modelFlag == 9 && !((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel)))) {//模型库
			print("=====222222====");
			int posY = 5;
			Vector3 tem_position = UIScroll.transform.localPosition;
			tem_position.y = posY;
			UIScroll.transform.localPosition = tem_position;
			
			int offsetY = 0;
			Vector2 temp_clipOffset = ((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset;
			temp_clipOffset.y = offsetY;
			((UIPanel)UIScroll.GetComponent(typeof(UIPanel))).clipOffset = temp_clipOffset;
			
		} else {
			((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).target.y = -(12 + 15 + 15);//42
			((SpringPanel)UIScroll.GetComponent(typeof(SpringPanel))).enabled = true;
		}
	}
	
	//上拉刷新结束
	public static void refreshUpEnd()
	{
		NGUITools.SetActiveSelf(static_GO[0], false);
	}
	
	//最后一页
	public static void lastPage()
	{
		//弹出提示框
		LanralorPublic.prompt_flag = true;
		// prompt_flag is set true with the last-data key, then GO[1] is shown and the load-more
		// row that OnDragFinished just showed is hidden.
		LanralorPublic.prompt_string = "Is_the_last_data";
		NGUITools.SetActiveSelf(static_GO[1], true);	
		refreshUpEnd();
	}

	//下拉刷新数据
	public static void setDownRefresh(int pageSize)
	{
		// The page number is passed second, and the third argument is 1 for a reload versus 2 in
		// setUpRefresh. The first argument is 15 for mode 7 and 10 otherwise. Modes outside 1 to
		// 8, including 9, call nothing.
		if (modelFlag == 1) {//已打印列表调用
			mainPage.GetComponent<IprintedModel>().refresh(10, pageSize, 1);
		} else if (modelFlag == 2) {//我的模型
			mainPage.GetComponent<MyModel>().refresh(10, pageSize, 1);
		} else if (modelFlag == 3) {//上传列表调用
			mainPage.GetComponent<IUpLoad>().refresh(10, pageSize, 1);
		} else if (modelFlag == 4) {//模型专辑详情
			mainPage.GetComponent<AlbumInfo>().refresh(10, pageSize, 1);
		} else if (modelFlag == 5) {//推荐列表
			mainPage.GetComponent<GoodRecom>().refresh(10, pageSize, 1);
		} else if (modelFlag == 6) {//我的专辑列表
			mainPage.GetComponent<ModelSearchPanel>().refresh(10, pageSize, 1);
		} else if (modelFlag == 7) {//模型列表
			mainPage.GetComponent<ModeList>().refresh(15, pageSize, 1);
		} else if (modelFlag == 8) {//我的浏览记录
			mainPage.GetComponent<ModelTestList>().refresh(10, pageSize, 1);
		}	
	}
	
	//上拉加载数据
	public static void setUpRefresh(int pageSize)
	{
		// Mirrors setDownRefresh, passing 2 as the third argument and the page that was just
		// incremented.
		if (modelFlag == 1) {//已打印列表调用
			mainPage.GetComponent<IprintedModel>().refresh(10, pageSize, 2);
		} else if (modelFlag == 2) {//我的模型
			mainPage.GetComponent<MyModel>().refresh(10, pageSize, 2);
		} else if (modelFlag == 3) {//上传列表调用
			mainPage.GetComponent<IUpLoad>().refresh(10, pageSize, 2);
		} else if (modelFlag == 4) {//模型专辑详情
			mainPage.GetComponent<AlbumInfo>().refresh(10, pageSize, 2);
		} else if (modelFlag == 5) {//推荐列表
			mainPage.GetComponent<GoodRecom>().refresh(10, pageSize, 2);
		} else if (modelFlag == 6) {//我的专辑列表
			mainPage.GetComponent<ModelSearchPanel>().refresh(10, pageSize, 2);
		} else if (modelFlag == 7) {//模型列表
			mainPage.GetComponent<ModeList>().refresh(15, pageSize, 2);
		} else if (modelFlag == 8) {//我的浏览记录
			mainPage.GetComponent<ModelTestList>().refresh(10, pageSize, 2);
		}	
	}
}
