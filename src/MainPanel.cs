/*
 * Bottom tab bar of the main screen. Each tab click recolours that tab's label and asks MainMgr to
 * change page, while ResetShow and ResetMain turn the MAIN tab back on. Each of these calls
 * ClearColor first, which paints all four labels black before one label gets _changeColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : MyBasePanel
{
    private Color _changeColor;
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        SetCoverPanel(true);
        // This highlight colour is set only here, so the highlighting methods depend on
        // InitPanelInfo having run first.
        _changeColor = new Color(0.85882354f, 0.4745098f, 0.5921569f);
        // The message tip starts from the saved new-chat flag, while the friend tip always starts
        // hidden.
        ShowOrHideMsgTips(PlayerPrefMgr.GetInstance().GetIsNewChat());
        ShowOrHideFriendTips(false);
    }

    /// <summary>
    /// 显示或隐藏留言提示
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowOrHideMsgTips(bool isShow)
    {
        GetControl<Image>("imgMsgTip").gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 显示或隐藏好友提示
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowOrHideFriendTips(bool isShow)
    {
        GetControl<Image>("imgFriendTip").gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 重置界面显示
    /// </summary>
    public void ResetShow()
    {
        ClearColor();
        GetControl<Text>("txtMain").color = _changeColor;
        GetControl<Toggle>("btnMain").isOn = true;
        GetControl<Toggle>("btnMsg").isOn = false;
        GetControl<Toggle>("btnFriend").isOn = false;
        GetControl<Toggle>("btnSelfCenter").isOn = false;
    }

    /// <summary>
    /// 响应点击
    /// </summary>
    /// <param name="control"></param>
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

        // Labels are recoloured before ChangePage runs. If ChangePage then refuses a page for a
        // logged-out user, it calls ResetMain, which moves the highlight back to MAIN.
        ClearColor();
        if (control.name == "btnMain")
        {
            GetControl<Text>("txtMain").color = _changeColor;
            MainMgr.GetInstance().ChangePage(E_MAIN_PAGE.MAIN);
        }
        else if (control.name == "btnMsg")
        {
            GetControl<Text>("txtMsg").color = _changeColor;
            MainMgr.GetInstance().ChangePage(E_MAIN_PAGE.MSG);
        }
        else if (control.name == "btnFriend")
        {
            GetControl<Text>("txtFriend").color = _changeColor;
            MainMgr.GetInstance().ChangePage(E_MAIN_PAGE.FRIENT);
        }
        else if (control.name == "btnSelfCenter")
        {
            GetControl<Text>("txtMe").color = _changeColor;
            MainMgr.GetInstance().ChangePage(E_MAIN_PAGE.SELF);
        }

    }
    /// <summary>
    /// Leaves the same colours and toggle states as ResetShow.
    /// </summary>
    public void ResetMain()
    {
        ClearColor();
        GetControl<Toggle>("btnMain").isOn = true;
        GetControl<Text>("txtMain").color = _changeColor;
        GetControl<Toggle>("btnMsg").isOn = false;
        GetControl<Toggle>("btnFriend").isOn = false;
        GetControl<Toggle>("btnSelfCenter").isOn = false;
    }

    private void ClearColor()
    {
        GetControl<Text>("txtMain").color = Color.black;
        GetControl<Text>("txtMsg").color = Color.black;
        GetControl<Text>("txtFriend").color = Color.black;
        GetControl<Text>("txtMe").color = Color.black;
    }
}
