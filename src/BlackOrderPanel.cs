/*
 * Shows the blacklist, or whichever map InfoMap returns, as a scrolling list in which a letter
 * header for a name initial precedes the entries under it. ShowMe and the scroll view's registered
 * callback both ask FriendMgr for the friend list, and FriendMgr calls UpdatePanel when the reply
 * has filled its maps. UpdatePanel returns the old headers to the "Friend" pool and starts a
 * coroutine that lays out one entry per iteration, reusing existing entry rows by index. Edit mode
 * is state shared by all rows: the edit button toggles it, every row's delete button follows it,
 * and hiding the panel or emptying the list clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlackOrderPanel : MyBasePanel
{
    /// <summary>
    /// Layout in pixels: the first row starts 202 below the content top, and each header adds 64
    /// and each entry adds 120 to the offset of everything after it.
    /// </summary>
    private const int INIT_POS_Y = 202;
    private const int OFFSET_H_LETTER = 64;
    private const int OFFSET_H_INFO = 120;
    
    private bool _isEditor;
    private MyScrollView _myScrollView;
    /// <summary>
    /// The running layout coroutine; it is started on the GlobalMonoMgr instance, so it has to be
    /// stopped there too.
    /// </summary>
    private Coroutine _coroutine;

    /// <summary>
    /// Entry rows, indexed by position in InfoMap; rows past the current entry count go back to the
    /// pool at the end of a rebuild.
    /// </summary>
    private List<FriendInfoItem> _friendInfos = new List<FriendInfoItem>();
    /// <summary>
    /// Letter headers keyed by initial, so each initial gets at most one header per rebuild.
    /// </summary>
    private Dictionary<string, FriendLetter> _letterInfos = new Dictionary<string, FriendLetter>();

    //列出的名单, 好友界面列好友
    protected virtual Dictionary<int, FriendInfo> InfoMap { get { return BaseManager<FriendMgr>.GetInstance().blackMap; } }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _myScrollView = GlobalUtil.GetChildGameObjectComponent<MyScrollView>(this.gameObject, "MyScrollView");
        _myScrollView.IsOpenLoop = false;
        _myScrollView.Init();
        // The registered callback re-requests the friend list, and the reply reaches UpdatePanel
        // through FriendMgr.
        _myScrollView.SetCallBack(UpUpdate, null);
        _myScrollView.SetNotUpdate(true, false);

	    SetCoverPanel(true);
		// HideMe sets the txtEditor label, so it runs only after base.InitPanelInfo.
		HideMe();
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnEditor")
        {
            // Edit mode cannot be entered while the list is empty; a tip is shown instead.
            if (InfoMap.Count == 0)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("黑名单为空");
                return;
            }
            _isEditor = !_isEditor;
            GetControl<Text>("txtEditor").text = _isEditor ? "完成" : "编辑";
            for (int i = 0; i < _friendInfos.Count; i++)
            {
                _friendInfos[i].ShowDelBtn(_isEditor);
            }
        }
    }

    public override void ShowMe()
    {
        base.ShowMe();
        BaseManager<FriendMgr>.GetInstance().SendCTL_RequestFriendListMsg();
        _myScrollView.UpdateUp();
    }

    public override void HideMe()
    {
        base.HideMe();
        // Leaving the panel always exits edit mode and hides every delete button.
        _isEditor = false;
        GetControl<Text>("txtEditor").text = _isEditor ? "完成" : "编辑";
        for (int i = 0; i < _friendInfos.Count; i++)
        {
            _friendInfos[i].ShowDelBtn(false);
        }
    }
    
    private void UpUpdate()
    {
        BaseManager<FriendMgr>.GetInstance().SendCTL_RequestFriendListMsg();
    }
    

    public void UpdatePanel()
    {
        // A rebuild that is still running is stopped first, so two coroutines never place rows
        // into the same lists.
        if (_coroutine != null)
        {
            BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_coroutine);
            _coroutine = null;
        }
        // Headers are always rebuilt from scratch, while entry rows are kept and reused by index.
        ClearLetter();
        _coroutine = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(UpdateFriend());
    }

    private IEnumerator<int> UpdateFriend()
    {
        int index = 0;
        foreach (var info in InfoMap.Values)
        {
            // The header key comes from the first character only, so friendName must be non-empty:
            // Substring(0, 1) throws on an empty string.
            string str = NPinyin.Pinyin.GetInitials(info.friendName.Substring(0, 1));
            // The header is added before the entry, so the entry's offset already counts its own
            // header.
            AddLetter(str, index);
            AddFriend(info, index);
            index++;
            yield return 1;
        }
        // Leftover rows are copied out first, so removing them from _friendInfos does not shift
        // the indices being walked.
        List<FriendInfoItem> waitDel = new List<FriendInfoItem>();
        for (int i = index; i < _friendInfos.Count; i++)
        {
            waitDel.Add(_friendInfos[i]);
        }
        for (int i = 0; i < waitDel.Count; i++)
        {
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Friend", waitDel[i].gameObject);
            _friendInfos.Remove(waitDel[i]);
        }
        waitDel.Clear();
        // Content height is headers times 64, plus entries times 120, plus 400. For 2 headers and
        // 3 entries that gives 128 + 360 + 400 = 888.
        _myScrollView.contentRoot.sizeDelta = Vector2.up * _letterInfos.Count * OFFSET_H_LETTER + Vector2.up * _friendInfos.Count * OFFSET_H_INFO + Vector2.up * 200 * 2;
        // If the last entry disappeared while editing, edit mode is dropped so the label returns
        // to its normal text.
        if (InfoMap.Count == 0 && _isEditor)
        {
            _isEditor = false;
            GetControl<Text>("txtEditor").text = _isEditor ? "完成" : "编辑";
        }
        _myScrollView.UpdateOver();
    }

    private void AddLetter(string str, int index)
    {
        // A repeated initial reuses the existing header. If entries with the same initial are not
        // next to each other in InfoMap, the later ones get no header of their own.
        if (!_letterInfos.ContainsKey(str))
        {
            FriendLetter letter = BaseManager<CachePoolMgr>.GetInstance().GetObject("Friend", "FriendLetter").GetComponent<FriendLetter>();
            letter.InitInfo(str);
            letter.transform.SetParent(_myScrollView.contentRoot);
            letter.transform.localScale = Vector3.one;
            (letter.transform as RectTransform).anchoredPosition = Vector3.down * (INIT_POS_Y + _letterInfos.Count * OFFSET_H_LETTER + index * OFFSET_H_INFO);
            _letterInfos.Add(str, letter);
        }
    }
    private void AddFriend(FriendInfo info, int index)
    {
        if (index < _friendInfos.Count)
        {
            // This uses the same formula as the headers, but it runs after AddLetter. So entry 0
            // under the first header is at 202 + 64 = 266, and entry 1 is at 386.
            _friendInfos[index].InitInfo(info);
            (_friendInfos[index].transform as RectTransform).anchoredPosition = Vector3.down * (INIT_POS_Y + _letterInfos.Count * OFFSET_H_LETTER + index * OFFSET_H_INFO);
            _friendInfos[index].ShowDelBtn(_isEditor);
        }
        else
        {
            FriendInfoItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("Friend", "FriendInfoItem").GetComponent<FriendInfoItem>();
            item.InitInfo(info);
            item.transform.SetParent(_myScrollView.contentRoot);
            item.transform.localScale = Vector3.one;
            (item.transform as RectTransform).anchoredPosition = Vector3.down * (INIT_POS_Y + _letterInfos.Count * OFFSET_H_LETTER + index * OFFSET_H_INFO);
            item.ShowDelBtn(_isEditor);
            _friendInfos.Add(item);
        }
    }

    private void ClearLetter()
    {
        foreach (var letter in _letterInfos.Values)
        {
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("Friend", letter.gameObject);
        }
        _letterInfos.Clear();
    }
}
