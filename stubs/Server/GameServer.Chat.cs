// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: private chat. A chat is charged to its sender,
// then relayed to its recipient, or kept for the recipient's CTL_RequestOffLineMsgMsg (answered in
// GameServer.Account.cs). System notices are the console's "notice TEXT" (GameServer.cs).
using System.Collections.Generic;

namespace ServerStandIn
{
    public partial class GameServer
    {
        public const int ChatPrice = 10;          // "每发送一条消息将花费0.1元", in hundredths of a yuan

        partial void RegisterChat()
        {
            On<CTL_ChatMsgMsg>(ChatMsg);
        }

        // charge the sender and push its balance; relay to the recipient, or keep it while offline
        private void ChatMsg(Session session, CTL_ChatMsgMsg msg)
        {
            Account account = AccountOf(session);
            Account to;
            if (account == null || !AccountsById.TryGetValue(msg.userID, out to))
            {
                return;
            }
            if (account.Money < ChatPrice)
            {
                LTC_ShowTipsMsg tip = new LTC_ShowTipsMsg();
                tip.type = 2; // the recharge prompt
                session.Send(tip);
                return;
            }
            account.Money -= ChatPrice;
            AddMoneyChange(account.UserId, 0, ChatPrice, 3);
            PushInfo(account, E_USER_INFO_TYPE.MONEY);

            ChatInfo chat = new ChatInfo();
            chat.sendTime = NowMs();
            chat.msgContent = msg.msgContent;
            chat.msgTime = msg.voiceTime;
            LTC_ChatMsgMsg relay = new LTC_ChatMsgMsg();
            relay.chatifo.callID = account.UserId;
            relay.chatifo.answerID = to.UserId;
            relay.chatifo.callHead = account.Head;
            relay.chatifo.callName = account.Name;
            relay.chatifo.chatifo.Add(chat);
            if (!SendTo(to.UserId, relay))
            {
                List<ChatInfo> kept;
                if (!to.OfflineChats.TryGetValue(account.UserId, out kept))
                {
                    to.OfflineChats[account.UserId] = kept = new List<ChatInfo>();
                }
                kept.Add(chat);
            }
        }
    }
}
