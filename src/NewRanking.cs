/*
 * Drives the leaderboard panel: a scroll view of NewRankItem cards and two toggles that switch
 * between the get board (_nowType 1) and the use board (2). Init must run first to cache the
 * resting position, set up the scroll view and hook the toggle. A toggle change or the scroll
 * view's UpUpdate callback asks RankingMgr for the current board. UpdateRankingInfo then filters a
 * new list into _rankingRuleInfo, and ItemInitCallBack starts each card's fill coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 排行榜
/// </summary>
public class NewRanking : MonoBehaviour {

    //排行滚动条
    private MyScrollView _myScrollView;
    //获取排行
    private Toggle _getTog;
    //使用排行
    private Toggle _useTog;
    //获取文字
    private Text _txtGet;
    //使用文字
    private Text _txtUse;

    //是否是显示中
    public bool isShow = false;
    //初始化位置
    private Vector3 _initPos;

    //排行榜信息
    private List<RankingRuleInfo> _rankingRuleInfo = new List<RankingRuleInfo>();
    //当前排行榜类型 1为获取排行 2为使用排行
    private int _nowType = 1;

	public void Init()
    {
        // Captured once so that ShowOrHide can bring the panel back here after moving it
        // off-screen.
        _initPos = (this.gameObject.transform as RectTransform).anchoredPosition;

        _myScrollView = GlobalUtil.GetChildGameObjectComponent<MyScrollView>(this.gameObject, "MyScrollViewN");
        _myScrollView.SetMaxNum(3);
        _myScrollView.SetStarPos(0, -520);
        _myScrollView.SetCallBack(ItemInitCallBack);
        _myScrollView.Init();
        _myScrollView.SetCallBack(UpUpdate, null);
        _myScrollView.SetNotUpdate(true,false);

        _getTog = GlobalUtil.GetChildGameObjectComponent<Toggle>(this.gameObject, "togGet");
        _useTog = GlobalUtil.GetChildGameObjectComponent<Toggle>(this.gameObject, "togUse");
        // Only the get toggle has a listener: isOn true maps to board 1 and false to board 2.
        _getTog.onValueChanged.AddListener(GetTogChange);

        _txtGet = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtGet");
        _txtUse = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtUse");
    }

    /// <summary>
    /// 滚动条更新回调函数
    /// </summary>
    void ItemInitCallBack(GameObject obj, int realIndex)
    {
        // An index beyond the filtered list leaves that card as it was.
        if (realIndex < this._rankingRuleInfo.Count)
        {
            NewRankItem temp = obj.GetComponent<NewRankItem>();
            BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(temp.UpdateInfo(this._rankingRuleInfo[realIndex]));
        }
    }

    /// <summary>
    /// 显示与隐藏
    /// </summary>
    public void ShowOrHide(bool show)
    {
        // isShow is set before the toggles are reset, so if turning _getTog on raises
        // GetTogChange, that handler sees the panel as hidden and sends no request.
        isShow = show;
        this.gameObject.SetActive(isShow);
        _myScrollView.Reset();
        _myScrollView.SetNotUpdate(true,false);
        if (isShow)
        {
            (this.gameObject.transform as RectTransform).anchoredPosition = _initPos;
        }
        else
        {
            _getTog.isOn = true;
            _useTog.isOn = false;
            _txtGet.color = Color.white;
            _txtUse.color = Color.black;
            _nowType = 1;
            (this.gameObject.transform as RectTransform).anchoredPosition = Vector2.one * 9999;
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// 左右切换改变
    /// </summary>
    void GetTogChange(bool isSel)
    {
        _nowType = isSel ? 1 : 2;
        
        _txtGet.color = _nowType == 1 ? Color.white : Color.black;
        _txtUse.color = _nowType == 2 ? Color.white : Color.black;

        if (isShow)
        {
            BaseManager<RankingMgr>.GetInstance().SendCTL_GetTotalInfoMsg((byte)_nowType);
        }
    }

    /// <summary>
    /// 界面上刷新
    /// </summary>
    void UpUpdate()
    {
        BaseManager<RankingMgr>.GetInstance().SendCTL_GetTotalInfoMsg((byte)_nowType);
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public void UpdateRankingInfo(List<RankingRuleInfo> list)
    {

        _myScrollView.Reset();
        _myScrollView.SetNotUpdate(true,false);
        // Cleared first, so a new list replaces the old one instead of being appended to it.
        _rankingRuleInfo.Clear();
        CreateNewRankItem(list);
    }

    /// <summary>
    /// 创建信息
    /// </summary>
    void CreateNewRankItem(List<RankingRuleInfo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // On the get board only entries with rankTypeID 3 are kept; on the use board all are
            // kept. For example, IDs [1, 3, 3, 5] give two cards on board 1 and four on board 2.
            // The filter uses the board selected when the list arrives.
            if (list[i].rankTypeID != 3 && this._nowType == 1)
                continue;
            _rankingRuleInfo.Add(list[i]);
        }
        _myScrollView.SetMaxIndex(_rankingRuleInfo.Count);
        _myScrollView.ResetChildPosition();
        _myScrollView.contentRoot.localPosition = Vector3.zero;
        _myScrollView.UpdateOver();
    }
}
