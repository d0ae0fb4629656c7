/*
 * Draws one leaderboard card with ten slots: three top TitleRankItem slots and seven
 * OneNewRankItem slots, found by child name in Awake. UpdateInfo runs as a coroutine. It first
 * blanks every slot, then fills one slot per frame from the board's user list, passing type == 1
 * to choose the get or use display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 排行块
/// </summary>
public class NewRankItem : MonoBehaviour {

    //统计信息
    private RankingRuleInfo _rankInfo;
    //排行名
    private Text _txtRankName;
    //头部统计块
    private List<TitleRankItem> _titleRankItemList = new List<TitleRankItem>();
    //一般统计块
    private List<OneNewRankItem> _oneRankItemList = new List<OneNewRankItem>();

	// Use this for initialization
	void Awake () {
        _txtRankName = GlobalUtil.GetChildGameObjectComponent<Text>(this.gameObject, "txtRankName");
        // Children must be named TitleRankItem1 to TitleRankItem3 and OneNewRankItem4 to
        // OneNewRankItem10; the list index is rank minus one for the top slots and rank minus four
        // for the rest.
        for (int i = 1; i <= 3; i++)
        {
            TitleRankItem temp = GlobalUtil.GetChildGameObjectComponent<TitleRankItem>(this.gameObject,"TitleRankItem"+i);
            temp.InitInfo();
            _titleRankItemList.Add(temp);
        }
        for (int i = 4; i <= 10; i++)
        {
            OneNewRankItem temp = GlobalUtil.GetChildGameObjectComponent<OneNewRankItem>(this.gameObject, "OneNewRankItem"+i);
            temp.InitInfo();
            _oneRankItemList.Add(temp);
        }
	}

    /// <summary>
    /// 更新统计信息
    /// </summary>
    public IEnumerator UpdateInfo(RankingRuleInfo info)
    {
        _rankInfo = info;
        //先重置
        ResetInfo(_rankInfo.type == 1);

        _txtRankName.text = _rankInfo.rankName;

        int index = 0;
        // Stops at ten users even if more arrive. With five users, ranks 1 to 3 fill the top
        // slots, ranks 4 and 5 fill _oneRankItemList[0] and [1], and [2] to [6] keep the blank
        // state from ResetInfo.
        while (index < _rankInfo.rankUserInfoList.Count && index < 10)
        {
            if (index < 3)
            {
                _titleRankItemList[index].InitUserInfo(_rankInfo.rankUserInfoList[index], _rankInfo.rankRule, _rankInfo.type == 1);
                yield return 1;
            }
            else
            {
                _oneRankItemList[index - 3].InitUserInfo(_rankInfo.rankUserInfoList[index], _rankInfo.rankRule, _rankInfo.type == 1);
                yield return 1;
            }
            index++;
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void ResetInfo(bool isGet = true)
    {
        foreach (var item in _titleRankItemList)
        {
            item.InitUserInfo(null,0, isGet);
        }
        foreach (var item in _oneRankItemList)
        {
            item.InitUserInfo(null, 0, isGet);
        }
    }
}
