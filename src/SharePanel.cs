/*
 * Shows the invite screen. When it is shown, it fills in the friend count and the total reward
 * earned from the main user's info. Button clicks are routed by control name: one shares the
 * invite link, one opens the reward panel, one closes the screen, and three show one-button tips
 * that explain each kind of reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePanel : MyBasePanel
{
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        // Starts hidden; ShowMe refreshes the numbers, so the panel shows current values only when
        // it is opened through ShowMe.
        HideMe();
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerUp(control);
        if (control.name == "btnShare")
        {
            // The shared link ends with the main user's ID, so each user shares their own link.
            BaseManager<SDKManager>.GetInstance().ShareWebUrl("http://share.example/Share/img.asp?id=" + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID);
        }
        else if (control.name == "btnReward")
        {
            // Opens the payout screen and hides this one, so the two never show together.
            BaseManager<UIManager>.GetInstance().ShowPanel("ShareRewardPanel");
            HideMe();
        }
        else if (control.name == "btnClose")
        {
            HideMe();
        }else if(control.name == "btnTips1")
        {
            BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("受邀好友成功注册,每成功注册一位即可获得3元现金奖励", E_TIP_TITLE.TIP);
        }
        else if (control.name == "btnTips2")
        {
            BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("受邀好友每消费一笔,即可获得5％的提成奖励", E_TIP_TITLE.TIP);
        }
        else if (control.name == "btnTips3")
        {
            BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("受邀好友认证成为Talk king后,每收入一笔,即可获得5％的提成奖励", E_TIP_TITLE.TIP);
        }

    }

    public override void ShowMe()
    {
        base.ShowMe();
        UpdateShareNum();
        UpdateShareTotalMoney();
    }

    public void UpdateShareNum()
    {
        GetControl<Text>("txtNum").text = BaseManager<UserMgr>.GetInstance().mainUserInfo.shareNum.ToString();
    }

    public void UpdateShareTotalMoney()
    {
        // Rewards are stored in hundredths, so 12345 becomes 123.45; the format always gives two
        // decimals.
        GetControl<Text>("txtMoney").text = (BaseManager<UserMgr>.GetInstance().mainUserInfo.shareTotalReward/100.0f).ToString("0.00");
    }

}
