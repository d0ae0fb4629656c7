// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: finding the logic server, connection, heartbeat, gift table, accounts by phone
// (register, SMS code, login, password change, kick, logout) and what the client sends right
// after a login.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ServerStandIn
{
    public partial class GameServer
    {
        // results of LTC_LoginRegisterResultMsg, as LoginMgr.RecLTC_LoginRegisterResultMsg reads them
        public const byte RESULT_OK = 1;
        public const byte RESULT_PHONE_EXISTS = 2;
        public const byte RESULT_WRONG_CODE = 3;
        public const byte RESULT_WRONG_PASSWORD = 4;
        public const byte RESULT_REGISTER_FAILED = 5;
        public const byte RESULT_OTHER_ERROR = 6;
        public const byte RESULT_CHANGE_FAILED = 7;
        public const byte RESULT_PASSWORD_CHANGED = 8;

        private static readonly Regex PasswordRule = new Regex("^[A-Za-z0-9_]{6,32}$");

        private void RegisterAccount()
        {
            AddGift(1, "玫瑰", 10);
            AddGift(2, "巧克力", 50);
            AddGift(3, "香水", 100);
            AddGift(4, "钻戒", 520);
            AddGift(5, "跑车", 1314);
            AddGift(6, "城堡", 5200);

            On<CTA_GetLogicServerInfoNewMsg>((session, msg) => SendLogicServerInfo(session));
            On<CTA_GetLogicServerInfoMsg>((session, msg) => SendLogicServerInfo(session));
            On<CTL_HeartBeatMsg>(HeartBeat);
            On<CTL_GetGiftInfoMsg>(GetGiftInfo);
            On<CTL_LoginOrRegisterByPhoneMsg>(LoginOrRegisterByPhone);
            On<CTL_PleasePhoneValidateCodeMsg>(PleasePhoneValidateCode);
            On<CTL_PhoneRegisterInfoMsg>(PhoneRegister);
            On<CTL_PhoneLoginInfoMsg>(PhoneLogin);
            On<CTL_ChangePasswordMsg>(ChangePassword);
            On<CTL_CancelLoginMsg>(CancelLogin);
            On<CTL_UserFromPlatMsg>(UserFromPlat);
            On<CTL_UserPostCodeMsg>(UserPostCode);
            On<CTL_UserIsGoBackMsg>(UserIsGoBack);
            On<CTL_RequestOffLineMsgMsg>(RequestOffLineMsg);
        }

        private void AddGift(int id, string name, int price)
        {
            GiftInfo gift = new GiftInfo();
            gift.giftID = id;
            gift.giftName = name;
            gift.giftMoney = price;
            Gifts.Add(gift);
        }

        // the access server names the logic server (ip "" = maintenance; another version = forced update)
        private void SendLogicServerInfo(Session session)
        {
            ATC_LogicServerInfoMsg reply = new ATC_LogicServerInfoMsg();
            reply.version = Version;
            reply.ip = Maintenance ? string.Empty : Host;
            reply.port = LogicPort;
            reply.androidUrl = AndroidUrl;
            reply.iosUrl = string.Empty;
            session.Send(reply);
        }

        // on connecting to the logic server the client gets the FTP address (and the rankings) unasked
        private void Connected(Session session)
        {
            LTC_FtpInfoMsg msg = new LTC_FtpInfoMsg();
            msg.ftpIP = Host + ":" + FtpPort;
            msg.ftpUserName = FtpUser;
            msg.ftpPassword = FtpPassword;
            session.Send(msg);
            session.Send(new LTC_IsIosPaymentMsg()); // payment is not blocked: the recharge panel's amounts
            PushRanking(session);
        }

        private void HeartBeat(Session session, CTL_HeartBeatMsg msg)
        {
            LTC_HeartBeatMsg reply = new LTC_HeartBeatMsg();
            reply.serverTime = NowMs();
            session.Send(reply);
            ChargeCall(session);
        }

        // the gift table, asked for on every connection
        private void GetGiftInfo(Session session, CTL_GetGiftInfoMsg msg)
        {
            LTC_GetGiftInfoMsg reply = new LTC_GetGiftInfoMsg();
            foreach (GiftInfo gift in Gifts)
            {
                GiftInfo copy = new GiftInfo();
                copy.giftID = gift.giftID;
                copy.giftName = gift.giftName;
                copy.giftMoney = gift.giftMoney;
                reply.giftList.Add(copy);
            }
            session.Send(reply);
        }

        // remember the phone; known -> its user id, unknown -> go register
        private void LoginOrRegisterByPhone(Session session, CTL_LoginOrRegisterByPhoneMsg msg)
        {
            session.Phone = msg.phoneNum.Trim();
            Account account;
            if (AccountsByPhone.TryGetValue(session.Phone, out account))
            {
                LTC_SetLoginInfoMsg reply = new LTC_SetLoginInfoMsg();
                reply.userID = account.UserId;
                session.Send(reply);
            }
            else
            {
                session.Send(new LTC_SetRegisterInfoMsg());
            }
        }

        // a code for the session's phone, "sent" by SMS (printed); no reply
        private void PleasePhoneValidateCode(Session session, CTL_PleasePhoneValidateCodeMsg msg)
        {
            if (session.Phone == string.Empty)
            {
                Print("   no phone named on " + session.Who + ": no SMS sent");
                return;
            }
            string code = _random.Next(1000, 10000).ToString();
            SmsCodes[session.Phone] = code;
            Print("SMS " + session.Phone + ": " + code);
        }

        /// <summary>The last code sent to that phone matches (codes stay valid until the next one).</summary>
        private bool CodeMatches(string phone, string code)
        {
            string sent;
            return SmsCodes.TryGetValue(phone, out sent) && sent == code.Trim();
        }

        // register, then logged in
        private void PhoneRegister(Session session, CTL_PhoneRegisterInfoMsg msg)
        {
            string phone = msg.phoneNum.Trim() != string.Empty ? msg.phoneNum.Trim() : session.Phone;
            if (!CodeMatches(phone, msg.ValidateCode))
            {
                SendResult(session, null, RESULT_WRONG_CODE);
                return;
            }
            if (AccountsByPhone.ContainsKey(phone))
            {
                SendResult(session, null, RESULT_PHONE_EXISTS);
                return;
            }
            if (!PasswordRule.IsMatch(msg.passWord))
            {
                SendResult(session, null, RESULT_REGISTER_FAILED);
                return;
            }
            Account account = new Account();
            account.UserId = NextUserId++;
            account.Phone = phone;
            account.Password = msg.passWord;
            account.Name = "用户" + account.UserId;
            account.Sex = msg.sexy;
            AccountsByPhone[phone] = account;
            AccountsById[account.UserId] = account;
            Print("   new account " + account.UserId + " for " + phone);
            Login(session, account);
            SendResult(session, account, RESULT_OK);
        }

        // password login (by hand or the saved one); the user id is only a hint
        private void PhoneLogin(Session session, CTL_PhoneLoginInfoMsg msg)
        {
            string phone = msg.phoneNum.Trim() != string.Empty ? msg.phoneNum.Trim() : session.Phone;
            Account account;
            if (!AccountsByPhone.TryGetValue(phone, out account))
            {
                SendResult(session, null, RESULT_OTHER_ERROR);
                return;
            }
            if (account.Password != msg.passWord)
            {
                SendResult(session, null, RESULT_WRONG_PASSWORD);
                return;
            }
            Login(session, account);
            SendResult(session, account, RESULT_OK);
        }

        // new password for the session's phone, then logged in (result 8)
        private void ChangePassword(Session session, CTL_ChangePasswordMsg msg)
        {
            if (!CodeMatches(session.Phone, msg.validateCode))
            {
                SendResult(session, null, RESULT_WRONG_CODE);
                return;
            }
            Account account;
            if (!AccountsByPhone.TryGetValue(session.Phone, out account) || !PasswordRule.IsMatch(msg.passWord))
            {
                SendResult(session, null, RESULT_CHANGE_FAILED);
                return;
            }
            account.Password = msg.passWord;
            Login(session, account);
            SendResult(session, account, RESULT_PASSWORD_CHANGED);
        }

        // leaves the login panels, or logs out (the only message of a logout)
        private void CancelLogin(Session session, CTL_CancelLoginMsg msg)
        {
            Logout(session);
            session.Phone = string.Empty;
        }

        private void UserFromPlat(Session session, CTL_UserFromPlatMsg msg)
        {
            Account account = AccountOf(session);
            if (account != null)
            {
                account.PlatType = msg.platType;
                account.PlatAccount = msg.account;
            }
        }

        // the push token of the logged-in user
        private void UserPostCode(Session session, CTL_UserPostCodeMsg msg)
        {
            Account account = AccountOf(session);
            if (account != null && account.UserId == msg.userID)
            {
                account.PushToken = msg.userCode;
            }
        }

        private void UserIsGoBack(Session session, CTL_UserIsGoBackMsg msg)
        {
            session.IsBack = msg.isBack;
        }

        // after login: one LTC_ChatMsgMsg per sender of the chats kept for this user, then forget them
        private void RequestOffLineMsg(Session session, CTL_RequestOffLineMsgMsg msg)
        {
            Account account = AccountOf(session);
            if (account == null)
            {
                return;
            }
            foreach (KeyValuePair<int, List<ChatInfo>> pair in account.OfflineChats)
            {
                Account sender;
                AccountsById.TryGetValue(pair.Key, out sender);
                LTC_ChatMsgMsg reply = new LTC_ChatMsgMsg();
                reply.chatifo.callID = pair.Key;
                reply.chatifo.answerID = account.UserId;
                reply.chatifo.callHead = sender != null ? sender.Head : string.Empty;
                reply.chatifo.callName = sender != null ? sender.Name : string.Empty;
                reply.chatifo.chatifo.AddRange(pair.Value);
                session.Send(reply);
            }
            account.OfflineChats.Clear();
        }

        // ---------------- sessions and logins ----------------

        private void SendResult(Session session, Account account, byte result)
        {
            LTC_LoginRegisterResultMsg reply = new LTC_LoginRegisterResultMsg();
            reply.userInfo = account != null ? account.ToUserInfo() : new UserInfo(); // the client always reads a UserInfo
            reply.result = result;
            session.Send(reply);
        }

        /// <summary>Logs the account in on this session: an older session of it is told and logged out.</summary>
        private void Login(Session session, Account account)
        {
            if (session.UserId != account.UserId)
            {
                Logout(session);
            }
            Session old;
            if (Online.TryGetValue(account.UserId, out old) && old != session)
            {
                old.UserId = 0;
                old.Phone = string.Empty;
                old.Send(new LTC_OtherClientLoginMsg());
                Print("   " + account.UserId + " logged in on #" + session.Id + ": #" + old.Id + " logged out");
            }
            session.UserId = account.UserId;
            session.Phone = account.Phone;
            Online[account.UserId] = session;
            FriendLogin(account.UserId, 1);
        }

        /// <summary>Logs out whoever is logged in on the session (the connection stays open).</summary>
        private void Logout(Session session)
        {
            if (session.UserId == 0)
            {
                return;
            }
            Session current;
            if (Online.TryGetValue(session.UserId, out current) && current == session)
            {
                LeaveCall(session.UserId);
                Online.Remove(session.UserId);
                FriendLogin(session.UserId, 0);
            }
            session.UserId = 0;
        }
    }
}
