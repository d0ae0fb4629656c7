/*
 * Shows a paged, scrollable list of money-change records of type 1 or 2, chosen with the togZhiChu
 * and togShouRu toggles. Showing the panel or switching type asks BillMgr for the full list of
 * order IDs. The reply arrives in SetOrderIDs, which requests records for the first 15 IDs, and
 * each scroll callback from DownUpdate requests the next 15. Record replies arrive in AddNewOrder,
 * which builds pooled MoneyChangeItem rows one per frame in a coroutine. _isGetting blocks a new
 * page request until that coroutine finishes, and _isGetUp makes the next batch replace the
 * current rows instead of adding to them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BillPanel : MyBasePanel
{
    /// <summary>
    /// Row n sits at y = ONE_ITEM_HEIGHT * n + INIT_POS_Y, so row 0 is at -220 and row 2 is at
    /// -560.
    /// </summary>
    private const int ONE_ITEM_HEIGHT = -170;
    private const int INIT_POS_Y = -220;
    private const int ONE_PAGE_SHOW_NUM = 15;

    private MyScrollView _myScrollView;
    private int _nowGetIndex;
    /// <summary>
    /// True from a page request until all of its rows are built; while it is set, GetNewUserInfo
    /// ignores calls.
    /// </summary>
    private bool _isGetting;
    /// <summary>
    /// Set whenever the ID list is requested again; the next CreateNewUserItem run clears the
    /// existing rows first and then resets the flag.
    /// </summary>
    private bool _isGetUp;
    private Coroutine _createCoroutine;
    
    private Dictionary<string, MoneyChangeItem> _itemMap = new Dictionary<string, MoneyChangeItem>();
    private List<string> _orderIDs = new List<string>();
    private byte _nowType = 1;
    
    private Color _redColor = new Color(1, 0.2862745f, 0.5019608f);

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();

        _myScrollView = GlobalUtil.GetChildGameObjectComponent<MyScrollView>(this.gameObject, "MyScrollView");
        _myScrollView.IsOpenLoop = false;
        _myScrollView.Init();
        // The first callback requests the ID list again for the current type, and the second loads
        // the next page.
        _myScrollView.SetCallBack(new CallBack(UpUpdate), new CallBack(DownUpdate));
        this.HideMe();
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "togZhiChu")
        {
            ChangeType(1);
        }
        else if(control.name == "togShouRu")
        {
            ChangeType(2);
        }
    }

    public override void ShowMe()
    {
        base.ShowMe();
        _myScrollView.UpdateUp();
        _isGetUp = true;
        BaseManager<BillMgr>.GetInstance().SendCTL_GetVideoChatIDMsg(_nowType);
    }

    public override void HideMe()
    {
        base.HideMe();
        ResetInfo();

        // Only the toggle UI is reset here and no request is sent, so the next ShowMe asks for
        // type 1.
        ChangeTypeUI(1);
    }

    private void ChangeTypeUI(byte type)
    {
        _nowType = type;
        this.GetControl<Toggle>("togZhiChu").isOn = _nowType == 1;
        this.GetControl<Toggle>("togShouRu").isOn = _nowType == 2;
        this.GetControl<Text>("txtZhiChu").color = _nowType == 1 ? Color.white : _redColor;
        this.GetControl<Text>("txtShouRu").color = _nowType == 2 ? Color.white : _redColor;
    }

    private void ChangeType(byte type)
    {
        this.ChangeTypeUI(type);
        // The old rows stay visible until the first batch of the new type replaces them.
        UpUpdate(); 
    }

    public void SetOrderIDs(List<string> ids)
    {
        _nowGetIndex = 0;
        _isGetting = false;
        _isGetUp = true;
        _orderIDs = ids;
        GetNewUserInfo();
    }

    private void UpUpdate()
    { 
        _isGetUp = true;
        BaseManager<BillMgr>.GetInstance().SendCTL_GetVideoChatIDMsg(_nowType);
    }

    private void DownUpdate()
    {
        GetNewUserInfo();
    }

    /// <summary>
    /// Requests records for the next page of _orderIDs. With 40 IDs, the first call asks for
    /// indexes 0–14 and the second for 15–29. The third raises _nowGetIndex to 45, clamps it to 40,
    /// asks for 30–39, and passes true as the first argument to SetNotUpdate because the end of the
    /// list is reached.
    /// </summary>
    private void GetNewUserInfo()
    {
        if (_isGetting)
        {
            return;
        }
        // With no IDs there is nothing to request, so the scroll view is ended and any rows left
        // from an earlier list are removed.
        if (_orderIDs.Count == 0)
        {
            _myScrollView.UpdateOver();
            _myScrollView.SetNotUpdate(true, false);
            this.RemoveAllItem();
            return;
        }

        _isGetting = true;
        _nowGetIndex += ONE_PAGE_SHOW_NUM;
        int beginIndex = _nowGetIndex - ONE_PAGE_SHOW_NUM >= 0 ? _nowGetIndex - ONE_PAGE_SHOW_NUM : 0;

        if (_nowGetIndex > _orderIDs.Count)
        {
            _nowGetIndex = _orderIDs.Count;
            _myScrollView.SetNotUpdate(true, true);
        }
        else
        {
            _myScrollView.SetNotUpdate(false, true);
        }

        List<string> needGetIds = new List<string>();
        for (int i = beginIndex; i < _nowGetIndex; ++i)
        {
            needGetIds.Add(_orderIDs[i]);
        }
        BaseManager<BillMgr>.GetInstance().SendCTL_GetVideoChatListMsg(_nowType, needGetIds);
    }

    public void AddNewOrder(List<MoneyChangeInfo> infoList)
    {
        _createCoroutine = StartCoroutine(CreateNewUserItem(infoList));
    }

    /// <summary>
    /// Builds one row per frame (yield return 1) so that a full page does not stall a single frame.
    /// Rows are keyed by orderID, so a duplicate ID within one list makes Dictionary.Add throw.
    /// </summary>
    IEnumerator CreateNewUserItem(List<MoneyChangeInfo> infoList)
    {
        if (_isGetUp)
        {
            this.RemoveAllItem();
            _isGetUp = false;
        }

        // New rows continue after the existing ones, so a second page of 15 starts at row index
        // 15.
        int begin = _itemMap.Count;
        for (int i = 0; i < infoList.Count; i++)
        {
            MoneyChangeItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("Bill", "MoneyChangeItem").GetComponent<MoneyChangeItem>();
            // Type 2 rows are passed as income (isGet), which changes the amount and the unit that
            // MoneyChangeItem shows.
            item.InitInfo(infoList[i], _nowType == 2);
            item.transform.parent = _myScrollView.contentRoot;
            item.transform.localScale = Vector3.one;
            (item.transform as RectTransform).anchoredPosition3D =  Vector3.up * ONE_ITEM_HEIGHT * (begin + i) + Vector3.up * INIT_POS_Y;
            _itemMap.Add(infoList[i].orderID, item);
            // Content height is 170 per row plus 400. Vector2.down times -170 per row gives +170
            // per row, and Vector2.down * 200 * -2 gives +400, so 3 rows make a height of 910.
            _myScrollView.contentRoot.sizeDelta = Vector2.down * _itemMap.Count * ONE_ITEM_HEIGHT  + Vector2.down * 200 * -2;
            yield return 1;
        }

        // The next page can be requested only after the last row of this batch is placed.
        _isGetting = false;
        _myScrollView.UpdateOver();
    }

    private void RemoveAllItem()
    {
        if (_createCoroutine != null)
        {
            // The build coroutine is stopped first so that it cannot keep adding rows to the map
            // that is about to be cleared.
            StopCoroutine(_createCoroutine);
            _createCoroutine = null;
        }

        foreach (var item in _itemMap.Values)
        {
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Bill", item.gameObject);
        }
        _itemMap.Clear();

    }

    private void ResetInfo()
    {
        this.RemoveAllItem();
        _myScrollView.Reset();
        _myScrollView.contentRoot.localPosition = Vector3.zero;
        _myScrollView.contentRoot.sizeDelta = Vector3.zero;

        _nowGetIndex = 0;
        _isGetting = false;
    }
}
