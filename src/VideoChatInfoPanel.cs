using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class VideoChatInfoPanel : MonoBehaviour
{
    //标记添加时 初始高度
    private const int ONE_ITEM_HEIGHT = -175;
    private const int INIT_POS_Y = -215;

    //滚动视图
    private MyScrollView _myScrollView;

    //一页显示多少个 指定为15人
    private const int ONE_PAGE_SHOW_NUM = 15;

    //待显示的User的id信息
    private List<string> _orderIDs = new List<string>();
    //已经 初始化的User列表
    private Dictionary<string, VideoChatItem> _itemMap = new Dictionary<string, VideoChatItem>();

    //用来指示当前id信息 下标
    private int _nowGetIndex;

    //是否正在获取 数据
    private bool _isGetting;

    //是否是上拉获取的
    private bool _isGetUp;

    //创建用户的协程
    private Coroutine _createCoroutine;

    //Use this for initialization
    public void Init()
    {
        _myScrollView = GlobalUtil.GetChildGameObjectComponent<MyScrollView>(this.gameObject, "MyScrollView");
        _myScrollView.IsOpenLoop = false;
        _myScrollView.Init();
        _myScrollView.SetCallBack(UpUpdate, DownUpdate);
    }

    /// <summary>
    /// 显示 或者隐藏自身
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowOrHide(bool isShow)
    {
        if (isShow)
        {
            _myScrollView.UpdateUp();
            _isGetUp = true;
            BaseManager<BillMgr>.GetInstance().SendCTL_GetVideoChatIDMsg(0);
        }
        else
        {
            ResetInfo();
        }
        gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 设置 待显示的 id信息
    /// </summary>
    /// <param name="ids"></param>
    public void SetOrderIDs(List<string> ids)
    {
        _nowGetIndex = 0;
        _isGetting = false;
        _isGetUp = true;
        this._orderIDs = ids;
        GetNewUserInfo();
    }

    /// <summary>
    /// 下拉刷新触发的方法
    /// </summary>
    private void UpUpdate()
    {
        _isGetUp = true;
        BaseManager<BillMgr>.GetInstance().SendCTL_GetVideoChatIDMsg(0);
    }

    /// <summary>
    /// 上拉刷新触发的方法
    /// </summary>
    private void DownUpdate()
    {
        GetNewUserInfo();
    }

    /// <summary>
    /// 获取新的Userinfo信息 并创建
    /// </summary>
    private void GetNewUserInfo()
    {
        if (_isGetting)
        {
            return;
        }
        //这里判断 是否没有 可显示的User了  
        if (_orderIDs.Count == 0)
        {
            this._myScrollView.UpdateOver();
            this._myScrollView.SetNotUpdate(true, false);
            RemoveAllItem();
            return;
        }
        _isGetting = true;
        //1. 修改当前显示的User的起始指针
        _nowGetIndex = _nowGetIndex + ONE_PAGE_SHOW_NUM;
        //2. 计算当前显示的User列表的 起始下标
        int startIndex = _nowGetIndex - ONE_PAGE_SHOW_NUM >= 0 ? _nowGetIndex - ONE_PAGE_SHOW_NUM : 0;
        //3. 判断是否已经是最后一组了 若是则通知上下拉刷新脚本 已经最后一组了
        if (_nowGetIndex > _orderIDs.Count)
        {
            _nowGetIndex = _orderIDs.Count;
            this._myScrollView.SetNotUpdate(true, true);
        }
        else
        {
            this._myScrollView.SetNotUpdate(false, true);
        }

        //4. 获取待显示的User的指定范围内 信息
        List<string> userIDs = new List<string>();
        for (int i = startIndex; i < _nowGetIndex; i++)
        {
            userIDs.Add(_orderIDs[i]);
        }
        //且 发送创建 请求
        BaseManager<BillMgr>.GetInstance().SendCTL_GetVideoChatListMsg(0, userIDs);
    }

    /// <summary>
    /// 创建 video的显示 对象item
    /// </summary>
    /// <param name="infoList"></param>
    public void AddNewOrder(List<VideoChatInfoNew> infoList)
    {
        //启动协程
        _createCoroutine = StartCoroutine( CreateNewUserItem(infoList));

    }

    /// <summary>
    /// 创建新 用户 Item  （协程 每创建一个 暂停一次 可以做 渐进表现）
    /// </summary>
    /// <param name="infoList"></param>
    /// <returns></returns>
    private IEnumerator CreateNewUserItem(List<VideoChatInfoNew> infoList)
    {
        //如果是上拉刷新获取的数据
        if (_isGetUp)
        {
            RemoveAllItem();
            _isGetUp = false;
        }

        //2. 开始创建 User的item 且 将它放入到 容器 中
        int begin = _itemMap.Count;
        for (int i = 0; i < infoList.Count; i++)
        {
            VideoChatItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("Chat", "VideoChatItem").GetComponent<VideoChatItem>();
            //1、初始化 item（初始化 属性显表现）
            item.InitInfo(infoList[i]);
            item.transform.parent = _myScrollView.contentRoot;
            item.transform.localScale = Vector3.one;
            (item.transform as RectTransform).anchoredPosition3D = Vector3.up * ONE_ITEM_HEIGHT * (begin + i) + Vector3.up * INIT_POS_Y;
            //2、 将 roomID 作为 item对应的Dictionary key 放入到字典中
            _itemMap.Add(infoList[i].chatInfo.roomID, item);
            //3、重新调整content 容器的尺寸
            _myScrollView.contentRoot.sizeDelta = Vector2.down  * _itemMap.Count * ONE_ITEM_HEIGHT + Vector2.down* 200 * -2;
            yield return 1; 
        }
        //4. 设置 正在获取状态
        _isGetting = false;
        //5. 通知更新已经结束
        _myScrollView.UpdateOver();
    }

    /// <summary>
    /// 移除所有 Item
    /// </summary>
    private void RemoveAllItem()
    {
        //停止 创建 协程
        if (_createCoroutine != null)
        {
            StopCoroutine(_createCoroutine);
            _createCoroutine = null;
        }

        //遍历 Dictionary 的Values将其放回池子
        foreach (VideoChatItem item in _itemMap.Values)
        {
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Chat", item.gameObject);
        }
        _itemMap.Clear();
    }

    /// <summary>
    /// 重置显示信息
    /// </summary>
    private void ResetInfo()
    {
        RemoveAllItem();
        //重置滚动视图
        _myScrollView.Reset();
        //滚动条至顶部
        _myScrollView.contentRoot.localPosition = Vector3.zero;
        _myScrollView.contentRoot.sizeDelta = Vector3.zero;
        _nowGetIndex = 0;
        _isGetting = false;
    }
}
