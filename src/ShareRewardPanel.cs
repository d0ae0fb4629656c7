/*
 * Runs the payout request. It shows the withdrawable reward and opens a bank-details form only
 * once that reward reaches the threshold. It requires all four fields, asks for confirmation
 * through a two-button tip, and then hands the values to ShareMgr. The RewardInfo image holds the
 * form; it is hidden at init, after submitting, and by btnHide.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareRewardPanel : MyBasePanel
{
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        GetControl<Image>("RewardInfo").gameObject.SetActive(false);
        HideMe();
    }

    public override void ShowMe()
    {
        base.ShowMe();
        UpdateShareMoney();
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerUp(control);
        if (control.name == "btnGet")
        {
            //提现金额不足300
            if(BaseManager<UserMgr>.GetInstance().mainUserInfo.shareReward/100.0f < 300.0f)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("奖励金额达到300元以上才可提现");
                return;
            }
            // Reached only when shareReward/100 is at least 300: 29999 (299.99) was refused above,
            // while 30000 (300.00) passes.
            ShowInputInfoPanel();

        }else if(control.name == "btnClose")
        {
            HideMe();
        }
        else if (control.name == "btnHide")
        {
            GetControl<Image>("RewardInfo").gameObject.SetActive(false);
        }
        else if (control.name == "btnSure")
        {
            // Any empty field blocks submission; text made only of spaces is not empty here, so it
            // counts as filled.
            if (GetControl<InputField>("inputName").text == string.Empty ||
               GetControl<InputField>("inputBank").text == string.Empty ||
               GetControl<InputField>("inputBankCard").text == string.Empty ||
               GetControl<InputField>("inputNumberPhone").text == string.Empty)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("请填入所有信息");
                return;
            }

            // GetReward runs only from the tip's confirm button; cancel passes null and does
            // nothing.
            BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("确定信息正确？", E_TIP_TITLE.TIP, GetReward, null, "提交审核");
        }
    }

    private void GetReward()
    {
        //领取奖励
        BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(true, "请稍等");
        // Fields are read at confirm time and passed in the order phone, name, card, bank to match
        // SendCTL_GetShareMoney's parameters.
        BaseManager<ShareMgr>.GetInstance().SendCTL_GetShareMoney(GetControl<InputField>("inputNumberPhone").text, GetControl<InputField>("inputName").text, GetControl<InputField>("inputBankCard").text, GetControl<InputField>("inputBank").text);
        GetControl<Image>("RewardInfo").gameObject.SetActive(false);
        BaseManager<TipsMgr>.GetInstance().ShowCenterTip("提交成功,请耐心等待");
    }

    private void ShowInputInfoPanel()
    {
        // Clears earlier entries so each request starts from a blank form.
        GetControl<InputField>("inputName").text = string.Empty;
        GetControl<InputField>("inputBank").text = string.Empty;
        GetControl<InputField>("inputBankCard").text = string.Empty;
        GetControl<InputField>("inputNumberPhone").text = string.Empty;
        GetControl<Image>("RewardInfo").gameObject.SetActive(true);
    }

    public void UpdateShareMoney()
    {
        GetControl<Text>("txtReward").text = (BaseManager<UserMgr>.GetInstance().mainUserInfo.shareReward/100.0f).ToString("0.00");
    }

}
