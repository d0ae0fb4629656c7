/*
 * Drives the ranking main screen. Three tab toggles pick a rank type, and each switch clears the
 * list and asks RankingMgr for the total ranking info. The reply comes back through
 * UpdateRankingInfo. For MAIN and SKILL the reply is filtered by rankTypeID into _rankingRuleInfo,
 * which the recycled MyScrollView reads through ItemInitCallBack. For MONEY the whole reply goes
 * to the NewRanking child instead. _nowSelType decides both where replies land and whether a tab
 * click does anything, and InitPanelInfo has to run first because it resolves every child
 * reference the other methods use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankMainPanel : MyBasePanel
{
	private MyScrollView _myScrollView;
	private ScrollRect _adsScrollView;
	private Toggle _anchorOpenClose;
	private NewRanking _newRanking;

	/// <summary>
	/// Holds only the entries of the current type and is rebuilt on each reply; its Count becomes
	/// the scroll view's max index.
	/// </summary>
	private List<RankingRuleInfo> _rankingRuleInfo = new List<RankingRuleInfo>();
	private List<RankingTypeInfo> _rankingTypeList = new List<RankingTypeInfo>();
	/// <summary>
	/// Starts as MAIN. While the type is still MAIN, ShowMe's call to ChangeType(MAIN) returns
	/// early, so it sends no request and leaves the list as it is.
	/// </summary>
	private E_RANK_TYPE _nowSelType = E_RANK_TYPE.MAIN;


	public override void InitPanelInfo()
	{
		base.InitPanelInfo();

		_myScrollView = GlobalUtil.GetChildGameObjectComponent<MyScrollView>(gameObject, "MyScrollView");
		
		_myScrollView.SetMaxNum(3);
		_myScrollView.SetStarPos(8, -540);
		// The one-argument SetCallBack registers the item filler before Init. The two-argument
		// form afterwards registers UpUpdate as the upward refresh and nothing for the downward
		// one.
		_myScrollView.SetCallBack(ItemInitCallBack);
        _myScrollView.Init();
        _myScrollView.SetCallBack(UpUpdate, null);
        _myScrollView.SetNotUpdate(true, false);

        _adsScrollView = GlobalUtil.GetChildGameObjectComponent<ScrollRect>(gameObject, "ScrollViewAds");

		_newRanking = GlobalUtil.GetChildGameObjectComponent<NewRanking>(gameObject, "NewRanking");
		_newRanking.Init();
		_newRanking.ShowOrHide(false);

		_anchorOpenClose = GetControl<Toggle>("togOpenClose");

		// The do-not-disturb toggle stays hidden until ShowOrHideNoDisturb(true) is called.
		ShowOrHideNoDisturb(false);

		SetCoverPanel(true);
	}

	private void ItemInitCallBack(GameObject obj, int realIndex)
	{
		// The scroll view can ask for more slots than there are entries, and those extra slots are
		// left as they are rather than filled.
		if (realIndex < _rankingRuleInfo.Count)
		{
			var root = obj.GetComponent<RankingRoot>();
            root.gameObject.SetActive(true);
			root.UpdateInfo(_rankingRuleInfo[realIndex]);
		}
	}

	public override void OnPointerClick(CustomControl control)
	{
        if (control.name == "togItem1")
        {
            ChangeType(E_RANK_TYPE.MAIN);
        }
        else if (control.name == "togItem2")
        {
            ChangeType(E_RANK_TYPE.SKILL);
        }
        else if (control.name == "togItem3")
        {
            ChangeType(E_RANK_TYPE.MONEY);
        }

        else if (control.name == "togOpenClose")
        {
            // The check image shows while the toggle is off. The new state is stored as a mark,
            // and the settings panel is told to refresh its own copy.
            GetControl<Image>("openCloseCheck").enabled = !_anchorOpenClose.isOn;
            BaseManager<MarkMgr>.GetInstance().ChangeMark(MarkUtil.MARK_NOT_DISTURB, _anchorOpenClose.isOn);
            var panel = BaseManager<UIManager>.GetInstance().GetPanel<SetPanel>("SetPanel");
            panel.UpdateNoDisturb();
        }
        else if (control.name == "btnSearch")
        {
            BaseManager<UIManager>.GetInstance().ShowPanel("FindUserPanel");
        }
        else if (control.name == "btnDLH")
        {
            BaseManager<UserMgr>.GetInstance().CheckLogined();
        }
        else if (control.name == "btnCZS")
        {
            BaseManager<SDKManager>.GetInstance().StartOpenWebView("http://videochat.example/");
        }
    }

	public void UpdateNoDisturb()
	{
		// Reads the stored mark back into the toggle and keeps the check image the inverse of it,
		// as the click handler does.
		_anchorOpenClose.isOn = BaseManager<MarkMgr>.GetInstance().CheckMark(MarkUtil.MARK_NOT_DISTURB);
		GetControl<Image>("openCloseCheck").enabled = !_anchorOpenClose.isOn;
	}

	public void ShowOrHideNoDisturb(bool isShow)
	{
		_anchorOpenClose.gameObject.SetActive(isShow);
	}

	private void ChangeType(E_RANK_TYPE type)
	{
        // Clicking the tab that is already selected does nothing, so repeated clicks send no
        // request.
        if (_nowSelType == type)
            return;

		_nowSelType = type;
		_myScrollView.Reset();
	    _myScrollView.SetNotUpdate(true, false);
		// The ads strip is visible only on MAIN.
		_adsScrollView.gameObject.SetActive(_nowSelType == E_RANK_TYPE.MAIN);
		_newRanking.ShowOrHide(false);

		// All three toggles are cleared first and then only the selected one is set, so exactly
		// one tab stays on.
		GetControl<Toggle>("togItem1").isOn = false;
		GetControl<Toggle>("togItem2").isOn = false;
		GetControl<Toggle>("togItem3").isOn = false;

        if (_nowSelType == E_RANK_TYPE.MAIN)
		{
			_myScrollView.SetStarPos(8, -540);
			GetControl<Toggle>("togItem1").isOn = true;
		}
		else if (_nowSelType == E_RANK_TYPE.SKILL)
		{
			_myScrollView.SetStarPos(8, -210);
			GetControl<Toggle>("togItem2").isOn = true;
		}
		else
		{
			// MONEY keeps the scroll view's current start position and shows the NewRanking child,
			// which takes the reply instead of the list.
			_newRanking.ShowOrHide(true);
			GetControl<Toggle>("togItem3").isOn = true;
		}

		// Every type asks for the same total info with type 1; UpdateRankingInfo then splits the
		// reply by _nowSelType.
		BaseManager<RankingMgr>.GetInstance().SendCTL_GetTotalInfoMsg(1);
    }

    public override void ShowMe()
    {
        base.ShowMe();
        ChangeType(E_RANK_TYPE.MAIN);
    }

    public void InitRankingType(List<RankingTypeInfo> typeList)
    {
        _rankingTypeList = typeList;
        // Needs at least three entries. Entry i labels txtItem(i+1), so typeList[0] names
        // txtItem1.
        for (int i = 0; i < 3; i++)
        {
            int num = i + 1;
            GetControl<Text>("txtItem" + num).text = _rankingTypeList[i].rankName;
        }
    }

    private void UpUpdate()
    {
        BaseManager<RankingMgr>.GetInstance().SendCTL_GetTotalInfoMsg(1);
    }

    public void UpdateRankingInfo(List<RankingRuleInfo> list)
    {
        // Each reply unloads unused assets and stops this panel's coroutines before rebuilding.
        Resources.UnloadUnusedAssets();
        StopAllCoroutines();
        if (_nowSelType != E_RANK_TYPE.MONEY)
        {
            _rankingRuleInfo.Clear();
            CreateRankingRoot(list);
        }
        else
        {
            _newRanking.UpdateRankingInfo(list);
        }
    }

    private void CreateRankingRoot(List<RankingRuleInfo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Keeps only the entries whose rankTypeID equals the enum value of the current tab; on
            // SKILL, for example, entries of every other type are dropped.
            if (list[i].rankTypeID != (int)_nowSelType)
                continue;
            _rankingRuleInfo.Add(list[i]);
        }
        // After rebuilding, the scroll view gets the new count and resets its children and its
        // content to the origin, and then UpdateOver is called.
        _myScrollView.SetMaxIndex(_rankingRuleInfo.Count);
        _myScrollView.ResetChildPosition();
        _myScrollView.contentRoot.localPosition = Vector3.zero;
        _myScrollView.UpdateOver();
    }

	/// <summary>
	/// True while the NewRanking child is shown, which ChangeType turns on only for MONEY.
	/// </summary>
	public bool isShowMoney
	{
		get
		{
		    return _newRanking.isShow;
		}
	}
}
