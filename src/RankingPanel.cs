/*
 * Shows one ranking in full. On show it asks for the ranking's ordered user IDs, then fetches user
 * details six IDs at a time and appends them to a recycled scroll list. SetUserIDs restarts paging
 * from the top. Pulling down asks for the next page through GetNewUserInfo, while pulling up
 * refreshes the whole ranking. _isGetting blocks a second page request until AddNewUser delivers
 * the previous one, and _isGetUp marks that the next delivered page replaces the list instead of
 * extending it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingPanel : MyBasePanel
{
    private MyScrollView _myScrollView;
    /// <summary>
    /// Exclusive end index of the IDs requested so far.
    /// </summary>
    private int _nowGetIndex;
    private bool _isGetting;

    private Text _txtName;

    private List<int> userIDs = new List<int>();
    private List<UserItemInfo> _userItemInfoList = new List<UserItemInfo>();

    private bool _isGetUp;

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _txtName = GetControl<Text>("txtName");
        _myScrollView = GlobalUtil.GetChildGameObjectComponent<MyScrollView>(gameObject, "MyScrollView");
        _myScrollView.SetMaxNum(5);
        _myScrollView.SetStarPos(-7, -180);
        _myScrollView.SetCallBack(ItemInitCallBack);
        _myScrollView.Init();
        _myScrollView.SetCallBack(UpUpdate,DownUpdate);

        // Starts hidden; HideMe also resets the scroll view and the paging state.
        HideMe();
    }

    private void ItemInitCallBack(GameObject obj, int realIndex)
    {
        if (realIndex < _userItemInfoList.Count)
        {
            var root = obj.GetComponent<UserItem>();
            root.UpdateInfo(_userItemInfoList[realIndex]);
        }
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnClose")
        {
            HideMe();
        }
    }

    private void UpUpdate()
    {
        _isGetUp = true;
        // A pull-up refresh asks for the ID list again, and the item list is cleared when the
        // first page arrives.
        BaseManager<RankingMgr>.GetInstance().SendCTL_GetRankingInfoMsg((byte)BaseManager<RankingMgr>.GetInstance().nowRankingInfo.rankID, BaseManager<RankingMgr>.GetInstance().nowRankingInfo.type);
    }

    private void DownUpdate()
    {
        GetNewUserInfo();
    }

    public override void ShowMe()
    {
        base.ShowMe();

        _txtName.text = BaseManager<RankingMgr>.GetInstance().nowRankingInfo.rankName;
        _myScrollView.UpdateUp();

        _isGetUp = true;
        BaseManager<RankingMgr>.GetInstance().SendCTL_GetRankingInfoMsg((byte)BaseManager<RankingMgr>.GetInstance().nowRankingInfo.rankID, BaseManager<RankingMgr>.GetInstance().nowRankingInfo.type);
    }

    public override void HideMe()
    {
        base.HideMe();
        ResetInfo();
    }

    public void SetUserIDs(List<int> ids)
    {
        // A new ID list restarts paging from zero and clears the pending flag, so its first page
        // is always fetched.
        _nowGetIndex = 0;
        _isGetting = false;
        _isGetUp = true;
        userIDs = ids;
        GetNewUserInfo();
    }

    private void GetNewUserInfo()
    {
        if (_isGetting)
            return;

        // With no IDs the list is closed off and no request is sent.
        if (userIDs.Count == 0)
        {
            _myScrollView.UpdateOver();
            _myScrollView.SetNotUpdate(true,true);
            return;
        }

        _isGetting = true;

        // Advances by one page. With 14 IDs, three calls request 0-5, 6-11 and then 12-13; on the
        // third call _nowGetIndex is clamped from 18 to 14.
        _nowGetIndex += RankingMgr.ONE_PAGE_NUM;

        int startIndex = _nowGetIndex - RankingMgr.ONE_PAGE_NUM >= 0 ? _nowGetIndex - RankingMgr.ONE_PAGE_NUM : 0;

        // Going past the end marks the last page by passing true as the first SetNotUpdate flag;
        // otherwise that flag is false.
        if (_nowGetIndex > userIDs.Count)
        {
            _nowGetIndex = userIDs.Count;
            _myScrollView.SetNotUpdate(true, true);
        }
        else
        {
            _myScrollView.SetNotUpdate(false, true);
        }

        List<int> tempIDs = new List<int>();

        for (int i = startIndex; i < _nowGetIndex; i++)
        {
            tempIDs.Add(userIDs[i]);
        }
        // The ranking's rankID is cast to byte and sent as the request's type.
        BaseManager<RankingMgr>.GetInstance().SendCTL_GetRankingUserInfoMsg((byte) BaseManager<RankingMgr>.GetInstance().nowRankingInfo.rankID, tempIDs);
    }

    public void AddNewUser(List<UserItemInfo> infoList)
    {
        CreateNewUserItem(infoList);
    }

    private void CreateNewUserItem(List<UserItemInfo> infoList)
    {
        // After a refresh or a new ID list, the incoming page replaces the items and the children
        // are repositioned once. Later pages are appended.
        if (_isGetUp)
            _userItemInfoList.Clear();

        _userItemInfoList.AddRange(infoList);
        _myScrollView.SetMaxIndex(_userItemInfoList.Count);
        if (_isGetUp)
        {
            _myScrollView.ResetChildPosition();
            _isGetUp = false;
        }
        // Clearing _isGetting lets the next pull-down fetch the following page.
        _isGetting = false;

        _myScrollView.UpdateOver();
    }

    private void ResetInfo()
    {
        _myScrollView.Reset();
        // The content is moved back to the origin with zero size, so the next show starts at the
        // top.
        _myScrollView.contentRoot.localPosition = Vector3.zero;
        _myScrollView.contentRoot.sizeDelta = Vector3.zero;

        _nowGetIndex = 0;
        _isGetting = false;
    }
}
