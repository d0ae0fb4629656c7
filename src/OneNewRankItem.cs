/*
 * Shows one ranked user in ranks 4 to 10: a head image, the name, the amount for the board's rule
 * and an icon; a click asks to see that user's profile. InitInfo wires the children and must run
 * before InitUserInfo. InitUserInfo cancels any head load for the previous user, then queues the
 * new avatar download. HeadDownOver starts the image load and stores its coroutine in _downCor so
 * the next InitUserInfo can stop it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 第四到第十排行统计块
/// </summary>
public class OneNewRankItem : MonoBehaviour {
    //统计人信息
    private UserItemInfo _info;
    //头像
    private Image _imgHead;
    //统计人名
    private Text _txtName;
    //统计信息
    private Text _txtMoney;
    //统计类型图片
    private Image _imgMoneyIcon;
    //下载协程
    private Coroutine _downCor;


    /// <summary>
    /// 初始化
    /// </summary>
    public void InitInfo()
    {
        this.gameObject.GetComponent<Button>().onClick.AddListener(ClickSearch);

        _txtName = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtName");
        _txtMoney = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtMoney");
        _imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgHead");

        _imgMoneyIcon = GlobalUtil.GetChildGameObjectComponent<Image>(this.gameObject, "imgMoneyIcon");
    }

    /// <summary>
    /// 统计人信息
    /// </summary>
    public void InitUserInfo(UserItemInfo info, int rankRule = 0, bool isGet = true)
    {
        // Stopped first so an image still loading for the previous user cannot overwrite the new
        // one; the head is then reset to the default sprite.
        if (_downCor != null)
        {
            BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_downCor);
            _downCor = null;
        }
        _info = info;

        _imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
        _imgMoneyIcon.overrideSprite = isGet ? Resources.Load<Sprite>("UIRes/RankingPanel/beike") : Resources.Load<Sprite>("UIRes/RankingPanel/xia");
        if (_info == null)
        {
            _txtName.text = "暂无";
            _txtMoney.text = "0";
        }
        else
        {
            _txtName.text = _info.userName;
            // No download is queued when userHead is empty, so the default head stays.
            if (_info.userHead != string.Empty)
            {
                BaseManager<FtpMgr>.GetInstance().AddDownloadTask(_info.userID, _info.userHead, HeadDownOver, true);
            }
            // Stays "0" if rankRule matches none of the cases below.
            _txtMoney.text = "0";
            if (isGet)
            {
                // The same rule number means different amounts on the two boards: 5 shows
                // dayIncome on the get board but totalExpenditure on the use board. Rules 3 and 4
                // apply only to income, and 7 and 8 only to spending.
                switch (rankRule)
                {
                    case 3:
                        _txtMoney.text = _info.weekIncome.ToString();
                        break;
                    case 4:
                        _txtMoney.text = _info.grossIncome.ToString();
                        break;
                    case 5:
                        _txtMoney.text = _info.dayIncome.ToString();
                        break;
                    case 6:
                        _txtMoney.text = _info.monthIncome.ToString();
                        break;
                }
            }
            else
            {
                switch (rankRule)
                {
                    case 6:
                        _txtMoney.text = _info.weekExpenditure.ToString();
                        break;
                    case 5:
                        _txtMoney.text = _info.totalExpenditure.ToString();
                        break;
                    case 7:
                        _txtMoney.text = _info.dayExpenditure.ToString();
                        break;
                    case 8:
                        _txtMoney.text = _info.monthExpenditure.ToString();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 头像下载回调
    /// </summary>
    private void HeadDownOver(FtpTaskInfo info)
    {
        // activeSelf checks only this object's own flag, so an item under a hidden parent still
        // starts loading.
        if (!info.isSuccess || !this.gameObject.activeSelf || _info == null || info.userID != _info.userID)
        {
            return;
        }
        _downCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath, null));
    }

    /// <summary>
    /// 点击按钮回调函数
    /// </summary>
    private void ClickSearch()
    {
        // Empty slots hold null, so clicking them sends nothing.
        if (_info != null)
        {
            BaseManager<UserMgr>.GetInstance().SendCTL_SeeUserInfoMsg(_info.userID);
        }
    }
}
