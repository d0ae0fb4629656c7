/*
 * Singleton that sends the ranking requests and routes each server reply to the panel that shows
 * it, looking that panel up by name through UIManager. nowRankingInfo is the shared hand-off
 * between screens: ShowRankingPanel sets it before opening RankingPanel, and RankingPanel reads
 * its rankID, type and rankName for every request it sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingMgr : BaseManager<RankingMgr>
{
    /// <summary>
    /// Number of user IDs RankingPanel asks details for in one request.
    /// </summary>
    public const int ONE_PAGE_NUM = 6;
    public RankingRuleInfo nowRankingInfo;

    public void ShowRankingPanel(RankingRuleInfo info)
    {
        nowRankingInfo = info;
        BaseManager<UIManager>.GetInstance().ShowPanel("RankingPanel");
    }

    public void SendCTL_GetRankingInfoMsg(byte rankID,byte type)
    {
        CTL_GetRankingInfoMsg info = new CTL_GetRankingInfoMsg();
        info.rankID = rankID;
        info.rankType = type;
        BaseManager<MessageMgr>.GetInstance().Send(info);
    }

    public void SendCTL_GetRankingUserInfoMsg(byte type,List<int> ids)
    {
        CTL_GetRankingUserInfoMsg msg = new CTL_GetRankingUserInfoMsg();
        msg.type = type;
        msg.userIDs = ids;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

	public void SendCTL_GetTotalInfoMsg(byte type)
	{
		CTL_GetRankingTotalInfoMsg msg = new CTL_GetRankingTotalInfoMsg();
        msg.type = type;
		BaseManager<MessageMgr>.GetInstance().Send(msg);
	}
    public void RecLTC_RankingTypeListMsg(LTC_RankingTypeListMsg msg)
    {
        RankMainPanel panel = BaseManager<UIManager>.GetInstance().GetPanel<RankMainPanel>("RankMainPanel");
        panel.InitRankingType(msg.rankList);
    }

    public void RecLTC_RankingTotalInfoMsg(LTC_RankingTotalInfoMsg msg)
    {
        RankMainPanel panel = BaseManager<UIManager>.GetInstance().GetPanel<RankMainPanel>("RankMainPanel");
        // Replies of type 1 always reach the main panel. Any other type reaches it only while its
        // money view is shown.
        if (msg.type == 1)
        {
            panel.UpdateRankingInfo(msg.rankingInfos);
        }
        else if(panel.isShowMoney)
        {
            panel.UpdateRankingInfo(msg.rankingInfos);
        }
        
    }

    public void RecLTC_RankingInfoMsg(LTC_RankingInfoMsg msg)
    {
        RankingPanel panel = BaseManager<UIManager>.GetInstance().GetPanel<RankingPanel>("RankingPanel");
        // Replies that arrive while RankingPanel is hidden are dropped, as are the user-detail
        // replies below.
        if(panel.isShow)
            panel.SetUserIDs(msg.userIDs);
    }

    public void RecLTC_RankingUserInfoMsg(LTC_RankingUserInfoMsg msg)
    {
        RankingPanel panel = BaseManager<UIManager>.GetInstance().GetPanel<RankingPanel>("RankingPanel");
        if (panel.isShow)
            panel.AddNewUser(msg.userInfos);
    }
}
