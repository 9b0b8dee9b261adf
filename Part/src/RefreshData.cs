/*
 * Adds pull-to-refresh to an NGUI scroll view through static state, so one list is tracked at a
 * time. initData must run first: it stores the thresholds and page counts and hooks the drag
 * callbacks. While dragging, Update reads the panel's clip offset and, once a refresh header
 * exists, turns its arrow and label. When the drag ends, the last offset picks either a pull-down
 * refresh, which adds a header from static_GO[0] and resets the page to 1, or a pull-up page
 * advance.
 */
using UnityEngine;
using LanralorChan;

public class RefreshData : MonoBehaviour {

    public GameObject[] GO;
    public static GameObject[] static_GO;

    //////表格的scrollView的UIScrollView;
    static UIScrollView mDrag; 
    //////表格的scrollView的GameObject;
    static GameObject UIScroll;
    //////表格的Table的Grid;
    static GameObject Grid;
    //////页数
    static int pageNum = 0;
    //////总页数
    static int pageCount = 0;
    //////当前表格到达惯性边界的临界值
    static Vector2 clipOffset;
    //////拉刷新的状态
    static bool pullState = false;
    //////下拉箭头显示下拉刷新临界值
    static int arrowDownPar = 0;
    //////上拉箭头显示上拉刷新临界值
    static int arrowUpPar = 0;
    //////下拉刷新临界值
    static int refreshDownPar = 0;
    //////上拉刷新临界值
    static int refreshUpPar = 0;
    //////判断手是否移动表格的flag
    static bool pullFalg = false;
    //////是否能刷新的flag
    static bool isRefresh = false;
    //////排序就的就是这个代理
    static UIGrid grid;

    static GameObject ObjectItem;
    //////下拉刷新顶部物体节点
    static GameObject RefreshDownItem;
    //////上拉刷新底部底部物体节点
    static GameObject RefreshUpItem;

    static GameObject mainPage;

    /**
     * 初始化
     */ 
    void Awake()
    {
        // Copies the inspector array into a static field so the static drag callbacks can reach
        // the header prefab.
        static_GO = GO;
    }
    /**
     * 初始化数据的方法
     */ 
    public static void initData(GameObject main, GameObject UIScrollPanel, GameObject GridPanel,int arrowDown, int arrowUp, int refreshDown, int refreshUp, GameObject ObjectItem, int PageNum, int PageCount)
    {
        // isRefresh starts true so that Update does not touch RefreshDownItem before a pull-down
        // has created it.
        isRefresh = true;
        arrowDownPar = arrowDown;
        arrowUpPar = arrowUp;
        refreshDownPar = refreshDown;
        refreshUpPar = refreshUp;
        mainPage = main;
        pageNum = PageNum;
        pageCount = PageCount;
        UIScroll = UIScrollPanel;
        Grid = GridPanel;

        ////////初始化UIScrollView
        mDrag = UIScroll.GetComponent<UIScrollView>();
        mDrag.onDragFinished = OnDragFinished;
        mDrag.onDragStarted = OnDragStarted;
        mDrag.onStoppedMoving = OnStoppedMoving;
    }

    public void Update()
    {
        if (pullFalg)
        {
            // The offset is cached here because OnDragFinished compares this last stored value
            // instead of reading the panel.
            clipOffset = mDrag.panel.clipOffset;
            if (!isRefresh)
            {
                //随着下拉距离的变化，选择器的转动变化
                NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(0).gameObject, true);
                NGUITools.SetActiveSelf(RefreshDownItem.transform.GetChild(1).gameObject, false);
                // With arrowDown 50 and arrowUp 120, an offset of 80 points the arrow down with
                // "Drop_refresh", while 150 flips it up with "Let_go_of_to_refresh". Offsets of 50
                // or less, or exactly 120, change nothing.
                if (clipOffset.y > arrowDownPar && clipOffset.y < arrowUpPar)
                {//////向下
                    RefreshDownItem.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, -180);
                    RefreshDownItem.transform.GetChild(2).GetComponent<UILabel>().text = Localization.Get("Drop_refresh");
                }
                else if (clipOffset.y > arrowUpPar)
                {//////向上
                    RefreshDownItem.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, 0);
                    RefreshDownItem.transform.GetChild(2).GetComponent<UILabel>().text = Localization.Get("Let_go_of_to_refresh");
                }
            }
        }
    }

    /**
	 * 给UIScrollView添加拖动开始的时候所调用委托的函数方法
	 * */
    static void OnDragStarted()
    {
        LanralorLog.Log("======onDragStarted=======");
        pullFalg = true;
    }
    /**
     * 给UIScrollView添加拖动Stoped的时候所调用委托的函数方法
     * */
    static void OnStoppedMoving()
    {
        LanralorLog.Log("======onStoppedMoving=======");
    }
    /**
     * 给UIScrollView添加拖动完成的时候所调用委托的函数方法
     * */
    static void OnDragFinished()
    {
        // isRefresh is set true before the checks and cleared only in the pull-down branch, so the
        // arrow updates in Update run only once a header has been added.
        isRefresh = true;
        if (clipOffset.y > refreshDownPar)
        {/////下拉刷新
            LanralorLog.Log("=======下拉刷新方法======");
            RefreshDownItem = NGUITools.AddChild(UIScroll, static_GO[0]);
            RefreshDownItem.transform.localPosition = new Vector3(0, 540, 0);
            isRefresh = false;
            pageNum = 1;
        }
        else if (clipOffset.y < refreshUpPar && pageNum < pageCount)
        {////////上拉刷新---不是最后一页数据
            LanralorLog.Log("=======上拉刷新方法 不是最后一页数据======" + clipOffset.y);
            ////////当前页数+1
            pageNum = pageNum + 1;
        }
        else if (clipOffset.y < refreshUpPar && pageNum == pageCount)
        {////////上拉刷新---是最后一页数据
            LanralorLog.Log("=======上拉刷新方法  是最后一页数据======" + clipOffset.y);
        }
        pullFalg = false;
    }
}
