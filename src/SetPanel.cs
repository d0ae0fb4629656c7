/*
 * Settings panel that mirrors marks kept by MarkMgr into three toggles and routes button clicks to
 * tips, cache clearing and logout. InitPanelInfo must run first: it caches the toggles and the
 * starting anchored positions of four rows. UpdateSettingShow later moves rows between those
 * positions to close the gap when the no-disturb row is hidden for anchors. The call and message
 * toggles store inverted marks, so a checked toggle means the close mark is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPanel : MyBasePanel
{
    Toggle _togNoDisturb;
    Toggle _togCall;
    Toggle _togSound;

    private Vector2 _wuRaoPos;
    private Vector2 _musicPos;
    private Vector2 _cachePos;
    private Vector2 _scorePos;
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _togNoDisturb = GetControl<Toggle>("togNoDisturb");
        _togCall = GetControl<Toggle>("togCall");
        _togSound = GetControl<Toggle>("togMsg");

        _wuRaoPos = GetControl<Image>("imgNoDisturb").transform.GetComponent<RectTransform>().anchoredPosition;
        _musicPos = GetControl<Image>("btnMusic").transform.GetComponent<RectTransform>().anchoredPosition;
        _cachePos = GetControl<Button>("btnCacheCleaner").transform.GetComponent<RectTransform>().anchoredPosition;
        _scorePos = GetControl<Button>("btnScore").transform.GetComponent<RectTransform>().anchoredPosition;

        GetControl<Text>("VersionNUM").text = "版本号：1.1.5";

        // The panel starts hidden; ShowMe refreshes the cache size and the toggles each time it
        // opens.
        HideMe();
    }
    public override void ShowMe()
    {
        base.ShowMe();

        UpdateMemory();

        _togCall.isOn = !BaseManager<MarkMgr>.GetInstance().CheckMark(MarkUtil.MARK_CLOSE_CALL_MUSIC);
        _togSound.isOn = !BaseManager<MarkMgr>.GetInstance().CheckMark(MarkUtil.MARK_CLOSE_MSG_SOUND);
    }


    public void UpdateSettingShow()
    {
        bool isAnchor = BaseManager<UserMgr>.GetInstance().mainUserInfo.userState == (byte)E_USER_STATE.ANCHOR;

        if (isAnchor)
        {
            GetControl<Image>("imgNoDisturb").gameObject.SetActive(false);

            // For anchors each remaining row moves up one slot: music takes the no-disturb slot,
            // cache takes music's and score takes cache's, so the last slot is left empty.
            GetControl<Image>("btnMusic").rectTransform.anchoredPosition =      _wuRaoPos;
            GetControl<Button>("btnCacheCleaner").transform.GetComponent<RectTransform>().anchoredPosition =_musicPos;
            GetControl<Button>("btnScore").transform.GetComponent<RectTransform>().anchoredPosition =_cachePos;
        }
        else
        {
            // Non-anchors get every row back in its own slot, so calling this again after a state
            // change undoes the shift.
            GetControl<Image>("imgNoDisturb").gameObject.SetActive(true);

            GetControl<Image>("btnMusic").rectTransform.anchoredPosition =      _musicPos;
            GetControl<Button>("btnCacheCleaner").transform.GetComponent<RectTransform>().anchoredPosition =_cachePos;
            GetControl<Button>("btnScore").transform.GetComponent<RectTransform>().anchoredPosition =_scorePos;
        }
    }

    /// <summary>
    /// Only reads the mark into the toggle; the mark itself is written in OnPointerClick.
    /// </summary>
    public void UpdateNoDisturb()
    {
        //无扰免打扰状态
        _togNoDisturb.isOn = BaseManager<MarkMgr>.GetInstance().CheckMark(MarkUtil.MARK_NOT_DISTURB);
    }


    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

        if (control.name == "togNoDisturb")
        {
            //无扰免打扰状态
            BaseManager<MarkMgr>.GetInstance().ChangeMark(MarkUtil.MARK_NOT_DISTURB, _togNoDisturb.isOn);

            // The rank main panel also shows the no-disturb state, so it is refreshed right after
            // the mark changes.
            var rankpanel = BaseManager<UIManager>.GetInstance().GetPanel<RankMainPanel>("RankMainPanel");
            rankpanel.UpdateNoDisturb();

        }
        else if (control.name == "togCall")
        {
            //关闭语音
            BaseManager<MarkMgr>.GetInstance().ChangeMark(MarkUtil.MARK_CLOSE_CALL_MUSIC, !_togCall.isOn);
        }
        else if (control.name == "togMsg")
        {
            //关闭消息提示
            BaseManager<MarkMgr>.GetInstance().ChangeMark(MarkUtil.MARK_CLOSE_MSG_SOUND, !_togSound.isOn);
        }

        // These are separate ifs rather than else-ifs, but each one matches a different control
        // name, so at most one branch runs per click.
        if (control.name == "btnIndividual")
        {
            GlobalUtil.Log("个性化");
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("待开放");
        }
        if (control.name == "btnCacheCleaner")
        {
            // ClearCache is passed as the confirm callback of the two-button tip.
            BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("确定清理缓存吗?", E_TIP_TITLE.TIP, ClearCache, null, "确定");
        }

        if (control.name == "btnScore")
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("待开放");
        }

        if (control.name == "btnLogOff")
        {
            BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("确定退出吗?", E_TIP_TITLE.TIP, Quit, null, "确定");
        }

        if (control.name == "btnclose")
        {
            HideMe();
        }
    }


    private void UpdateMemory()
    {
        // The size shown is that of the UserInfo folder under persistentDataPath, which is the
        // same folder ClearCache empties.
        GetControl<Text>("txtCache").text = "清理缓存(" + SystemUtil.GetDirectoryMemory(Application.persistentDataPath + "/UserInfo") + ")";
    }

    private void ClearCache()
    {
        SystemUtil.ClearMemory(Application.persistentDataPath + "/UserInfo");
        // The size is recomputed after clearing so the label shows the new value.
        UpdateMemory();
    }

    private void Quit()
    {
        // Sends the cancel-login message through LoginMgr, then clears the local login state in
        // UserMgr, and finally closes the panel.
        BaseManager<LoginMgr>.GetInstance().SendCTL_CancelLoginMsg();

        //发送登出，注销登录状态


        BaseManager<UserMgr>.GetInstance().LoginOut();

        HideMe();
    }
}
