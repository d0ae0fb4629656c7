/*
 * Routes bill and video-chat order traffic. The Send methods build request messages and hand them
 * to MessageMgr. The Rec methods take the matching replies and pass their data to BillPanel or
 * MessagePanel, but only while that panel is shown. In the ID-list reply, a getType of 0 goes to
 * MessagePanel and any other value goes to BillPanel, so the type byte sent with the request
 * decides which panel gets the answer. GetMoneyType is a static lookup that MoneyChangeItem uses
 * for row labels.
 */
using System.Collections.Generic;
using LitJson;

public class BillMgr : BaseManager<BillMgr> 
{
   public BillMgr()
   {
   }

   /// <summary>
   /// Maps a money-change type code to its display label. Codes 4 and 5 share one label, as do 7
   /// and 8, and any code outside 1–8 gives an empty string.
   /// </summary>
   public static string GetMoneyType(int type)
   {
        string msg = string.Empty;
        switch (type)
        {
            case 1:
                msg = "视频通话";
                break;
            case 2:
                msg = "打赏";
                break;
            case 3:
                msg = "聊天信息";
                break;
            case 4:
            case 5:
                msg = "充值";
                break;
            case 6:
                msg = "活动";
                break;
            case 7:
            case 8:
                msg = "分享返利";
                break;
        }
        return msg;
   }


    /// <summary>
    /// The type byte comes back as the reply's getType, which RecLTC_GetVideoChatIDMsg uses to pick
    /// the target panel; BillPanel sends 1 or 2 here.
    /// </summary>
    public void SendCTL_GetVideoChatIDMsg(byte type)
    {
        CTL_GetVideoChatIDMsg msg = new CTL_GetVideoChatIDMsg();
        msg.getType = type;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }
    
    /// <summary>
    /// Requests the full records for one page of order IDs; BillPanel sends at most
    /// ONE_PAGE_SHOW_NUM IDs per call.
    /// </summary>
    public void SendCTL_GetVideoChatListMsg(byte type, List<string> ids)
    {
        CTL_GetVideoChatListMsg msg = new CTL_GetVideoChatListMsg();
        msg.getType = type;
        msg.idList = ids;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    public void SendCTL_DelVideoChatMsg(string id)
    {
        CTL_DelVideoChatMsg msg = new CTL_DelVideoChatMsg();
        msg.orderID = id;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }


    public void RecLTC_DelVideoChatMsg(LTC_DelVideoChatMsg msg)
    { 
    }

    /// <summary>
    /// A reply that arrives while its target panel is hidden is dropped, so the panel must still be
    /// shown when the answer comes back.
    /// </summary>
    public void RecLTC_GetVideoChatIDMsg(LTC_GetVideoChatIDMsg msg)
    {
        if (msg.getType != 0)
        {
            var panel = BaseManager<UIManager>.GetInstance().GetPanel<BillPanel>("BillPanel");
            if (panel.isShow)
            {
                panel.SetOrderIDs(msg.idList);
            }
        }
        else 
        {
            var panel = BaseManager<UIManager>.GetInstance().GetPanel<MessagePanel>("MessagePanel");
            if (panel.isShow)
            {
                panel.SetOrderIDs(msg.idList);
            }
        }
    }

    /// <summary>
    /// Only replies with a nonzero getType are handled here; MessagePanel gets its records through
    /// RecLTC_GetVideoChatListNewMsg instead.
    /// </summary>
    public void RecLTC_GetVideoChatListMsg(LTC_GetVideoChatListMsg msg)
    { 
        if (msg.getType != 0)
        {
            var panel = BaseManager<UIManager>.GetInstance().GetPanel<BillPanel>("BillPanel");
            if (panel.isShow)
            {
                panel.AddNewOrder(msg.chatList);
            }
        }
    }

    public void RecLTC_GetVideoChatListNewMsg(LTC_GetVideoChatListNewMsg msg)
    {
        var panel = BaseManager<UIManager>.GetInstance().GetPanel<MessagePanel>("MessagePanel");
        if (panel.isShow)
        {
            panel.AddNewOrder(msg.chatList);
        }
    }
}
