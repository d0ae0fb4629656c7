/*
 * Fills one bill row from a MoneyChangeInfo: the amount with its unit, a type label followed by
 * the creation time, and a type icon loaded from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyChangeItem : MonoBehaviour
{
    private Image _imgType;
    private Text _txtMoney;
    private Text _txtTime;

    void Awake()
    {
        _imgType = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgType");
        _txtMoney = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtMoney");
        _txtTime = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtTime");
    }

    public void InitInfo(MoneyChangeInfo info, bool isGet)
    {
        // Income rows (isGet) show money minus gm_money, so money 100 with gm_money 20 shows 80.
        // Expense rows show money unchanged.
        _txtMoney.text = isGet ? (info.money - info.gm_money).ToString() : info.money.ToString();
        // The 贝壳 unit is used only for income rows whose type is not 4 or 5; every other row uses
        // 虾米.
        _txtMoney.text += isGet && info.moneyType != 4 && info.moneyType != 5 ? "贝壳" : "虾米";
        _txtTime.text = BillMgr.GetMoneyType(info.moneyType) + "    " + info.createTime;

        // Types 1 and 2 have their own icons, and every other type shares the get icon.
        switch (info.moneyType)
        {
            case 1:
                _imgType.overrideSprite = Resources.Load<Sprite>("UIRes/MoneyChange/video");
                break;
            case 2:
                _imgType.overrideSprite = Resources.Load<Sprite>("UIRes/MoneyChange/gift");
                break;
            default:
                _imgType.overrideSprite = Resources.Load<Sprite>("UIRes/MoneyChange/get");
                break;
        }
    }

}
