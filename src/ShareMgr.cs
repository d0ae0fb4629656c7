/*
 * Packs the payout form and the main user's ID into a CTL_GetShareMoenyMsg and sends it. When the
 * reply arrives, it closes the wait panel that ShareRewardPanel opened.
 */
using UnityEngine;

public class ShareMgr : BaseManager<ShareMgr>
{
    public void SendCTL_GetShareMoney(string phoneNum,string realName,string bankID,string bankName)
    {
        CTL_GetShareMoenyMsg msg = new CTL_GetShareMoenyMsg();
        msg.phoneNum = phoneNum;
        msg.realName = realName;
        msg.bankID = bankID;
        msg.bankName = bankName;

        // If no main user is set, nothing is sent.
        if(BaseManager<UserMgr>.GetInstance().mainUserInfo == null)
        {
            return;
        }
        msg.userID = BaseManager<UserMgr>.GetInstance().mainUserInfo.userID;
        BaseManager<MessageMgr>.GetInstance().Send(msg);
    }

    public void RecLTC_GetShareMoney()
    {
        BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
    }
}
