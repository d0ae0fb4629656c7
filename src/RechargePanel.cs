/*
 * Lets the user pick an amount with buttons and a payment type with toggles, keeping both in
 * fields until the recharge button uses them. When RechargeMgr.isIosPayment is false, the type and
 * amount go to RechargeMgr.RechargeMoney. When it is true, the amount is mapped to an index for
 * SDKManager.RechargeIOS, and UpdateRechargeMoney shows iOS prices and hides the tips and choice
 * image. The panel hides itself after initialization and refreshes the balance on every show.
 */
using UnityEngine.UI;

public class RechargePanel: MyBasePanel
{
    /// <summary>
    /// Starts at 10 and is changed only by the six amount buttons; it is not reset when the panel
    /// is shown again.
    /// </summary>
    private int _nowSelMoney = 10;

    /// <summary>
    /// Set to 1 by the togZhiFuBao toggle and 2 by togWeiXin, and starts at 1.
    /// </summary>
    private int _nowSelType = 1;

    public RechargePanel()
    {

    }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        HideMe();
    }

    public override void ShowMe()
    {
        base.ShowMe();
        UpdateMoney();
    }

    public void UpdateMoney()
    {
        GetControl<Text>("txtMoney").text = BaseManager<UserMgr>.GetInstance().mainUserInfo.userMoney.ToString();
    }

    public void UpdateRechargeMoney()
    {
        // In iOS mode the labels show iOS prices, but _nowSelMoney still holds the button's own
        // value, for example 50, which IosRecharge maps to index 2.
        GetControl<Text>("txtMoney1").text = RechargeMgr.isIosPayment ? "18元" : "10元";
        GetControl<Text>("txtMoney2").text = RechargeMgr.isIosPayment ? "68元" : "50元";
        GetControl<Text>("txtMoney3").text = RechargeMgr.isIosPayment ? "148元" : "100元";
        GetControl<Text>("txtMoney4").text = RechargeMgr.isIosPayment ? "298元" : "200元";
        GetControl<Text>("txtMoney5").text = RechargeMgr.isIosPayment ? "698元" : "500元";
        GetControl<Text>("txtMoney6").text = RechargeMgr.isIosPayment ? "1498元" : "1000元";

        GetControl<Text>("txtTips").gameObject.SetActive(!RechargeMgr.isIosPayment);
        ShowChoice(!RechargeMgr.isIosPayment);
    }

    public override void OnPointerClick(CustomControl control){
        base.OnPointerClick(control);
        // Branches match on control.name, so renaming a control in the UI silently disables its
        // branch.
        if (control.name == "btn10"){
            _nowSelMoney = 10;
        }else if (control.name == "btn50"){
            _nowSelMoney = 50;

        }else if (control.name == "btn100"){
            _nowSelMoney = 100;
        }else if (control.name == "btn200"){
            _nowSelMoney = 200;
        }else if (control.name == "btn500"){
            _nowSelMoney = 500;
        }else if (control.name == "btn1000"){
            _nowSelMoney = 1000;
        }else if (control.name == "btnRecharge"){
            if (!RechargeMgr.isIosPayment)
            {
                BaseManager<RechargeMgr>.GetInstance().RechargeMoney(_nowSelType, _nowSelMoney);
            }
            else
            {
                IosRecharge();
            }
            
        }else if (control.name == "togZhiFuBao"){
            _nowSelType = 1;
        }else if (control.name == "togWeiXin"){
            _nowSelType = 2;
        }
    }

    private void IosRecharge()
    {
        // Maps the amounts 10, 50, 100, 200, 500 and 1000 to indices 1 through 6 in that order;
        // any other value makes no call.
        switch (_nowSelMoney) {
            case 10:
                BaseManager<SDKManager>.GetInstance().RechargeIOS(1);
                break;
            case 50:
                BaseManager<SDKManager>.GetInstance().RechargeIOS(2);
                break;
            case 100:
                BaseManager<SDKManager>.GetInstance().RechargeIOS(3);
                break;
            case 200:
                BaseManager<SDKManager>.GetInstance().RechargeIOS(4);
                break;
            case 500:
                BaseManager<SDKManager>.GetInstance().RechargeIOS(5);
                break;
            case 1000:
                BaseManager<SDKManager>.GetInstance().RechargeIOS(6);
                break;
        }
    }

    private void ShowChoice(bool isShow)
    {
        GetControl<Image>("imgChoice").gameObject.SetActive(isShow);
    }
}
