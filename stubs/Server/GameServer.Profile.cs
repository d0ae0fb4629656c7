// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: profiles (one's own and others'), field changes, the reviews the console's "approve" passes
// (profile change, anchor audit, real name), feedback and share payout requests.
// Pictures and the check video are on the FTP server, /<userID>/<name>.
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
    public partial class GameServer
    {
        public readonly Dictionary<int, CTL_CheckUserInfoMsg> ProfileChecks = new Dictionary<int, CTL_CheckUserInfoMsg>();     // user id -> profile change under review
        public readonly Dictionary<int, CTL_SubmitAnchorAuditMsg> AnchorAudits = new Dictionary<int, CTL_SubmitAnchorAuditMsg>(); // user id -> last anchor application
        public readonly Dictionary<int, CTL_CheckIDCardInfoMsg> RealNames = new Dictionary<int, CTL_CheckIDCardInfoMsg>();       // user id -> last real-name form
        public readonly List<KeyValuePair<int, string>> Feedbacks = new List<KeyValuePair<int, string>>();                        // user id, text
        public readonly List<KeyValuePair<int, CTL_GetShareMoenyMsg>> SharePayouts = new List<KeyValuePair<int, CTL_GetShareMoenyMsg>>(); // amount, request

        partial void RegisterProfile()
        {
            On<CTL_SeeUserInfoMsg>(SeeUserInfo);
            On<CTL_CanCheckUserInfoMsg>(CanCheckUserInfo);
            On<CTL_ChangeUserInfoMsg>(ChangeUserInfo);
            On<CTL_CheckUserInfoMsg>(CheckUserInfo);
            On<CTL_SubmitAnchorAuditMsg>(SubmitAnchorAudit);
            On<CTL_CheckIDCardInfoMsg>(CheckIDCardInfo);
            On<CTL_FeedBackMsg>(FeedBack);
            On<CTL_GetShareMoenyMsg>(GetShareMoney);
        }

        /// <summary>What others see of an account (UserItemInfo); userType 4 = anchor, money = price per minute.</summary>
        public UserItemInfo ToItemInfo(Account account)
        {
            UserItemInfo info = new UserItemInfo();
            info.userID = account.UserId;
            info.userName = account.Name;
            info.userExplain = account.Information;
            info.userHead = account.Head;
            info.sex = account.Sex;
            info.userState = CallState(account.UserId);
            info.bornDate = account.Born;
            info.bornPos = account.Pos;
            info.giftInfo = account.GiftInfo;
            info.imgInfo = account.ImgInfo;
            info.userType = account.UserState;
            info.money = account.ChargeStandard;
            return info;
        }

        /// <summary>Pushes one field of the account as it is now, where UserMgr.RecLTC_ChangeUserInfoMsg reads it.</summary>
        public void PushInfo(Account account, E_USER_INFO_TYPE type)
        {
            LTC_ChangeUserInfoMsg msg = new LTC_ChangeUserInfoMsg();
            msg.infoType = (byte)type;
            msg.stringValue = string.Empty;
            switch (type)
            {
                case E_USER_INFO_TYPE.SEX: msg.intValue = account.Sex; break;
                case E_USER_INFO_TYPE.NAME: msg.stringValue = account.Name; break;
                case E_USER_INFO_TYPE.MONEY: msg.floatValue = account.Money; break;
                case E_USER_INFO_TYPE.HEAD: msg.stringValue = account.Head; break;
                case E_USER_INFO_TYPE.STATE: msg.intValue = account.UserState; break;
                case E_USER_INFO_TYPE.BORN_POS: msg.stringValue = account.Pos; break;
                case E_USER_INFO_TYPE.BORN_DATE: msg.stringValue = account.Born; break;
                case E_USER_INFO_TYPE.PIC: msg.stringValue = account.ImgInfo; break;
                case E_USER_INFO_TYPE.CHARGE_STANDARD: msg.floatValue = account.ChargeStandard; break;
                case E_USER_INFO_TYPE.GIFT_INFO: msg.stringValue = account.GiftInfo; break;
                case E_USER_INFO_TYPE.INFORMATION: msg.stringValue = account.Information; break;
                case E_USER_INFO_TYPE.INCOME_MONEY: msg.floatValue = account.IncomeMoney; break;
                case E_USER_INFO_TYPE.IDENTIFICATION: msg.intValue = account.Identification; break;
                case E_USER_INFO_TYPE.SHARE_NUM: msg.intValue = account.ShareNum; break;
                case E_USER_INFO_TYPE.SHARE_REWARD: msg.intValue = account.ShareReward; break;
                case E_USER_INFO_TYPE.SHARE_TOTAL_REWARD: msg.intValue = account.ShareTotalReward; break;
            }
            SendTo(account.UserId, msg);
        }

        // "approve USERID": the pending profile change, anchor audit and real-name check pass
        private void PassChecks(Account account)
        {
            CTL_CheckUserInfoMsg check;
            if (ProfileChecks.TryGetValue(account.UserId, out check))
            {
                ProfileChecks.Remove(account.UserId);
                account.Name = check.userName;
                account.Head = check.userHead;
                account.ImgInfo = check.imgInfo;
                account.Information = check.information;
                PushInfo(account, E_USER_INFO_TYPE.NAME);
                PushInfo(account, E_USER_INFO_TYPE.HEAD);
                PushInfo(account, E_USER_INFO_TYPE.PIC);
                PushInfo(account, E_USER_INFO_TYPE.INFORMATION);
            }
            if (account.UserState == (byte)E_USER_STATE.WAITING)
            {
                account.UserState = (byte)E_USER_STATE.ANCHOR;
                PushInfo(account, E_USER_INFO_TYPE.STATE);
            }
            if (account.Identification == 1)
            {
                account.Identification = 3;
                PushInfo(account, E_USER_INFO_TYPE.IDENTIFICATION);
            }
        }

        // any user's profile; an unknown id gets a bean with userID 0
        private void SeeUserInfo(Session session, CTL_SeeUserInfoMsg msg)
        {
            Account account;
            LTC_SeeUserInfoMsg reply = new LTC_SeeUserInfoMsg();
            reply.userInfo = AccountsById.TryGetValue(msg.userID, out account) && msg.userID != SystemUserId ? ToItemInfo(account) : new UserItemInfo();
            session.Send(reply);
        }

        // 0 while a profile change is under review
        private void CanCheckUserInfo(Session session, CTL_CanCheckUserInfoMsg msg)
        {
            LTC_CanCheckUserInfoMsg reply = new LTC_CanCheckUserInfoMsg();
            reply.res = (byte)(ProfileChecks.ContainsKey(session.UserId) ? 0 : 1);
            session.Send(reply);
        }

        // fields a user changes without review, echoed (the user's marks are not); money only by an iOS purchase
        private void ChangeUserInfo(Session session, CTL_ChangeUserInfoMsg msg)
        {
            Account account = AccountOf(session);
            DateTime born;
            if (account == null)
            {
                return;
            }
            switch ((E_USER_INFO_TYPE)msg.infoType)
            {
                case E_USER_INFO_TYPE.SEX: account.Sex = (byte)msg.intValue; break;
                case E_USER_INFO_TYPE.SETTING: account.UserSet = msg.intValue; return;
                case E_USER_INFO_TYPE.BORN_POS: account.Pos = msg.stringValue; break;
                case E_USER_INFO_TYPE.BORN_DATE: // stays a date: the client reads an age from it
                    if (DateTime.TryParse(msg.stringValue, out born)) account.Born = msg.stringValue;
                    break;
                case E_USER_INFO_TYPE.PIC: account.ImgInfo = msg.stringValue; break;
                case E_USER_INFO_TYPE.CHARGE_STANDARD: account.ChargeStandard = msg.floatValue; break;
                case E_USER_INFO_TYPE.MONEY: Settle(NewOrder(session, msg.intValue)); return; // an iOS purchase (GameServer.Money.cs)
                default: return;
            }
            PushInfo(account, (E_USER_INFO_TYPE)msg.infoType);
        }

        // name, head, pictures and introduction wait for "approve"
        private void CheckUserInfo(Session session, CTL_CheckUserInfoMsg msg)
        {
            if (session.UserId == 0)
            {
                return;
            }
            ProfileChecks[session.UserId] = msg;
            Print("   profile change of " + session.UserId + " to review: " + msg.userName + ", head " + msg.userHead + ", pictures " + msg.imgInfo);
            LTC_CheckUserInfoMsg reply = new LTC_CheckUserInfoMsg();
            reply.res = 1;
            session.Send(reply);
        }

        // the application (head photo, check video, its number) waits for "approve"
        private void SubmitAnchorAudit(Session session, CTL_SubmitAnchorAuditMsg msg)
        {
            Account account = AccountOf(session);
            if (account == null)
            {
                return;
            }
            AnchorAudits[account.UserId] = msg;
            account.Video = msg.videoUrl;
            account.UserState = (byte)E_USER_STATE.WAITING;
            Print("   anchor audit of " + account.UserId + ": head " + msg.headUrl + ", video " + msg.videoUrl + ", number " + msg.checkNum);
            PushInfo(account, E_USER_INFO_TYPE.STATE);
        }

        // the real name waits for "approve" (identification 1 pending, 3 passed)
        private void CheckIDCardInfo(Session session, CTL_CheckIDCardInfoMsg msg)
        {
            Account account = AccountOf(session);
            if (account == null)
            {
                return;
            }
            RealNames[account.UserId] = msg;
            account.Identification = 1;
            Print("   real name of " + account.UserId + " to review: " + msg.userName + ", " + msg.idCode + ", " + msg.idCodePic);
            session.Send(new LTC_CheckIDCardInfoMsg());
            PushInfo(account, E_USER_INFO_TYPE.IDENTIFICATION);
        }

        private void FeedBack(Session session, CTL_FeedBackMsg msg)
        {
            Feedbacks.Add(new KeyValuePair<int, string>(session.UserId, msg.feedBackContent));
            Print("   feedback from " + session.Who + ": " + msg.feedBackContent);
            LTC_FeedBackResultMsg reply = new LTC_FeedBackResultMsg();
            reply.result = 1;
            session.Send(reply);
        }

        // the reward (at least 300 yuan) is requested for payout and leaves the account; the answer closes the wait
        private void GetShareMoney(Session session, CTL_GetShareMoenyMsg msg)
        {
            Account account = AccountOf(session);
            if (account != null && account.ShareReward >= 30000)
            {
                SharePayouts.Add(new KeyValuePair<int, CTL_GetShareMoenyMsg>(account.ShareReward, msg));
                Print("   share payout of " + account.ShareReward + " to " + msg.realName + ", " + msg.bankName + " " + msg.bankID + ", " + msg.phoneNum);
                account.ShareReward = 0;
                PushInfo(account, E_USER_INFO_TYPE.SHARE_REWARD);
            }
            session.Send(new LTC_GetShareMoenyResultMsg());
        }
    }
}
