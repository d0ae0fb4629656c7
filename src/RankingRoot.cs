/*
 * One ranking card in the main list. It shows a rank's title, up to six user heads and a no-data
 * label, and opens the full ranking from its more button. UpdateInfo can be called again when the
 * scroll view reuses the card, so it stops the head-filling coroutine of the earlier call before
 * starting a new one. That coroutine runs on GlobalMonoMgr and activates and fills one head per
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingRoot : CustomMonoBehaviour
{
	private RankingRuleInfo _rankInfo;
	private Text _txtName;
	private Text _txtNoInfo;
	private Button _btnMore;
	private List<UserHead> _headList = new List<UserHead>();
	private Coroutine _createCor;
	

	void Awake()
	{
		_txtName = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtTitle");
		_txtNoInfo = GlobalUtil.GetChildGameObjectComponent<Text>(gameObject, "txtNoInfo");
		_btnMore = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnMore");
		_btnMore.onClick.AddListener(BtnMoreClick);
		// Heads are found by the names UserHead1 to UserHead6, which matches the six-head cap in
		// CreateUserHead.
		for (int i = 1; i <= 6; i++)
		{
			_headList.Add(GlobalUtil.GetChildGameObjectComponent<UserHead>(gameObject, "UserHead" + i));
        }
    }

	private void BtnMoreClick()
	{
        // An empty ranking shows a tip instead of opening RankingPanel.
        if (_rankInfo.rankUserInfoList.Count == 0)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("该榜单暂无数据 请稍后再试");
            return;
        }
		BaseManager<RankingMgr>.GetInstance().ShowRankingPanel(_rankInfo);
	}

	public void UpdateInfo(RankingRuleInfo info)
	{
        StopAllCoroutines();
		// The coroutine was started on GlobalMonoMgr, so this object's StopAllCoroutines cannot
		// stop it and it has to be stopped there.
		BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_createCor);
		_rankInfo = info;
		_txtName.text = _rankInfo.rankName;

        _txtNoInfo.gameObject.SetActive(info.rankUserInfoList.Count == 0);

		_createCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(CreateUserHead());
	}

	public void ClearInfo()
	{
		for (int i = 0; i < _headList.Count; i++)
		{
			_headList[i].gameObject.SetActive(false);
		}
	}

	IEnumerator CreateUserHead()
	{
		int num = 0;
		int index = 0;

		ClearInfo();
        // Waits one frame after hiding all heads before showing any.
        yield return 1;
		while (num < _rankInfo.rankUserInfoList.Count && index < 6)
		{
            if (_headList.Count > num)
            {
                _headList[num].gameObject.SetActive(true);
                // Each head is activated one frame before it is filled.
                yield return 1;
                
                _headList[num].UpdateInfo(_rankInfo.rankUserInfoList[num]);
            }
            else
            {
                _headList[num].gameObject.SetActive(false);
            }
			num++;
			
			index++;
		}

	}
}
