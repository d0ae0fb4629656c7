/*
 * One entry of a title ranking. It shows a user's name, head image and an income or expenditure
 * figure, with placeholder text when there is no user. InitInfo has to be called first to find the
 * child widgets. InitUserInfo can be called repeatedly: it stops the previous head-loading
 * coroutine, resets the head to the default sprite and queues a download. The download's callback
 * applies the image only if it still belongs to the user being shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleRankItem : MonoBehaviour
{
	private UserItemInfo _info;
	private Image _imgHead;
	private Text _txtName;
    private Text _txtMoney;
    private Image _imgMoneyIcon;

	private Coroutine _downCor;

	public void InitInfo()
	{
		_txtName = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtName");
	    _txtMoney = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtMoney");
        _imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgHead");
        _imgMoneyIcon = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "imgMoneyIcon");
        _imgHead.gameObject.GetComponent<Button>().onClick.AddListener(ClickSearch);
	}

    public void InitUserInfo(UserItemInfo info,int rankRule = 0,bool isGet = true)
    {
        if (_downCor != null)
        {
            BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_downCor);
            _downCor = null;
        }

        _info = info;
        // The head shows the default sprite until a download for this user finishes.
        _imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
        // isGet picks both the icon and which set of fields fills the amount.
        _imgMoneyIcon.overrideSprite = isGet ? Resources.Load<Sprite>("UIRes/RankingPanel/beike") : Resources.Load<Sprite>("UIRes/RankingPanel/bxia");

        // A null info shows the placeholder name and zero, and no download is queued.
        if (_info == null)
        {
            _txtName.text = "暂无";
            _txtMoney.text = "0";
        }
        else
        {
            _txtName.text = _info.userName;

            if (_info.userHead != string.Empty)
            {
                BaseManager<FtpMgr>.GetInstance().AddDownloadTask(_info.userID, _info.userHead, HeadDownOver, true);
            }

            // Zero stays when rankRule matches no case, including the default of 0.
            _txtMoney.text = "0";
            if (isGet)
            {
                // On the income side, 3 shows weekIncome, 4 grossIncome, 5 dayIncome and 6
                // monthIncome.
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
                // On the expenditure side the same numbers map differently: 5 is totalExpenditure,
                // 6 weekly, 7 daily and 8 monthly, so a rule of 3 or 4 leaves zero.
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

    private void HeadDownOver(FtpTaskInfo info)
    {
        // Late callbacks are ignored when the download failed, the item is inactive, or it now
        // shows another user or none.
        if (!info.isSuccess || !gameObject.activeSelf || _info == null || info.userID != _info.userID)
            return;

        // The handle is kept so the next InitUserInfo can stop this coroutine.
        _downCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, info.savePath, null));
    }

    private void ClickSearch()
    {
        // Clicking the head of a placeholder entry does nothing.
        if (_info != null)
        {
            BaseManager<UserMgr>.GetInstance().SendCTL_SeeUserInfoMsg(_info.userID);
        }
    }
}
