// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: video calls between a paying user and an anchor (room, push and pull URLs, answer, begin
// time, charge by the minute, end for both), gifts, hiding one's picture and the call records.
using System.Collections.Generic;

namespace ServerStandIn
{
    public partial class GameServer
    {
        public readonly Dictionary<int, CallRoom> Rooms = new Dictionary<int, CallRoom>(); // user id -> the call it is in (both members)
        public readonly List<VideoChatInfo> CallRecords = new List<VideoChatInfo>();       // every call, oldest first
        public int CallMinuteMs = 60000;                                                    // a billing minute (tests shorten it)
        private int _nextRoomId;

        partial void RegisterCall()
        {
            On<CTL_CallUserMsg>(CallUser);
            On<CTL_PushSuccessMsg>(PushSuccess);
            On<CTL_AnswerCallMsg>(AnswerCall);
            On<CTL_CanBeginMsg>(CanBegin);
            On<CTL_OverCallMsg>((session, msg) => EndCall(RoomOf(session), msg.overType, msg.errorType));
            On<CTL_GiveGiftMsg>(GiveGift);
            On<CTL_HideVideoChatMsg>(HideVideoChat);
            On<CTL_GetVideoChatIDMsg>(GetVideoChatID);
            On<CTL_GetVideoChatListMsg>(GetVideoChatList);
        }

        /// <summary>A user's call state as UserItemInfo.userState: 1 free, 2 ringing, 3 offline or no-disturb, 4 talking.</summary>
        public byte CallState(int userId)
        {
            CallRoom room;
            Account account;
            if (!Online.ContainsKey(userId) || AccountsById.TryGetValue(userId, out account) && (account.UserSet & MarkUtil.MARK_NOT_DISTURB) != 0)
            {
                return (byte)E_USER_STATE.BUSY_STATE;
            }
            if (Rooms.TryGetValue(userId, out room))
            {
                return (byte)(room.Answered ? E_USER_STATE.ANSWER_STATE : E_USER_STATE.CALLING_STATE);
            }
            return (byte)E_USER_STATE.ONLINE_STATE;
        }

        private CallRoom RoomOf(Session session)
        {
            CallRoom room;
            return Rooms.TryGetValue(session.UserId, out room) ? room : null;
        }

        // one side must be an anchor and the other pay its price; a room and LTC_CallUserMsg to both
        private void CallUser(Session session, CTL_CallUserMsg msg)
        {
            Account caller = AccountOf(session);
            Account callee;
            if (caller == null)
            {
                return;
            }
            LTC_CallResultMsg result = new LTC_CallResultMsg();
            if (!AccountsById.TryGetValue(msg.callUserID, out callee) || callee == caller || CallState(callee.UserId) == (byte)E_USER_STATE.BUSY_STATE
                || (caller.UserState == (byte)E_USER_STATE.ANCHOR) == (callee.UserState == (byte)E_USER_STATE.ANCHOR))
            {
                result.result = (byte)E_CALL_RESULT.CLOSE;
            }
            else if (Rooms.ContainsKey(callee.UserId) || Rooms.ContainsKey(caller.UserId))
            {
                result.result = (byte)E_CALL_RESULT.BUSY;
            }
            if (result.result != (byte)E_CALL_RESULT.SUCCESS)
            {
                session.Send(result);
                return;
            }
            CallRoom room = new CallRoom();
            Account anchor = callee.UserState == (byte)E_USER_STATE.ANCHOR ? callee : caller;
            room.AnchorId = anchor.UserId;
            room.PayerId = anchor == caller ? callee.UserId : caller.UserId;
            room.Price = anchor.ChargeStandard;
            if (AccountsById[room.PayerId].Money < room.Price)
            {
                // a payer calling is sent to recharge; an anchor calling is told the other cannot take it
                LTC_ShowTipsMsg tip = new LTC_ShowTipsMsg();
                tip.type = 2;
                result.result = (byte)E_CALL_RESULT.CLOSE;
                session.Send(room.PayerId == caller.UserId ? (Message)tip : result);
                return;
            }
            VideoChatInfo record = room.Record;
            record.roomID = "room" + ++_nextRoomId;
            record.callID = caller.UserId;
            record.callName = caller.Name;
            record.callHead = caller.Head;
            record.answerID = callee.UserId;
            record.answerName = callee.Name;
            record.answerHead = callee.Head;
            record.roomMoney = room.Price;
            record.beginTime = record.endTime = NowMs();           // not talked (yet)
            CallRecords.Add(record);
            Rooms[caller.UserId] = room;
            Rooms[callee.UserId] = room;
            SendCallUser(room, caller, callee);
            SendCallUser(room, callee, caller);
        }

        // isCall: the caller's phone (the other rings); isIncome: the anchor's side (the other pays)
        private void SendCallUser(CallRoom room, Account to, Account other)
        {
            LTC_CallUserMsg msg = new LTC_CallUserMsg();
            msg.userID = other.UserId;
            msg.userName = other.Name;
            msg.userHead = other.Head;
            msg.roomID = room.Record.roomID;
            msg.pushUrl = StreamUrl(room, to.UserId);
            msg.isCall = to.UserId == room.Record.callID;
            msg.isIncome = to.UserId == room.AnchorId;
            SendTo(to.UserId, msg);
        }

        private string StreamUrl(CallRoom room, int userId)
        {
            return "rtmp://" + Host + "/live/" + room.Record.roomID + "_" + userId;
        }

        // once the callee answered and both streams are up, each side plays the other's
        private void PushSuccess(Session session, CTL_PushSuccessMsg msg)
        {
            CallRoom room = RoomOf(session);
            if (room != null && room.Pushed.Add(session.UserId))
            {
                StartPull(room);
            }
        }

        private void AnswerCall(Session session, CTL_AnswerCallMsg msg)
        {
            CallRoom room = RoomOf(session);
            if (room != null && room.Record.answerID == session.UserId && !room.Answered)
            {
                room.Answered = true;
                StartPull(room);
            }
        }

        private void StartPull(CallRoom room)
        {
            if (!room.Answered || room.Pushed.Count < 2)
            {
                return;
            }
            foreach (int userId in room.Pushed)
            {
                LTC_BeginVideoChatMsg msg = new LTC_BeginVideoChatMsg();
                msg.roomID = room.Record.roomID;
                msg.pullUrl = StreamUrl(room, room.Other(userId));
                SendTo(userId, msg);
            }
        }

        // both show the other's picture: the call begins, its first minute is paid now
        private void CanBegin(Session session, CTL_CanBeginMsg msg)
        {
            CallRoom room = RoomOf(session);
            if (room == null || !room.Ready.Add(session.UserId) || room.Ready.Count < 2)
            {
                return;
            }
            room.BeginTime = room.Record.beginTime = NowMs();
            room.Record.endTime = 0;                                // talking
            if (!Charge(room))
            {
                EndCall(room, (byte)E_OVER_CALL_TYPE.TIP_NO_MONEY, 0);
                return;
            }
            LTC_BeginTimeMsg begin = new LTC_BeginTimeMsg();
            begin.roomID = room.Record.roomID;
            begin.beginTime = room.BeginTime;
            begin.timeMoney = room.Price;
            SendTo(room.PayerId, begin);
            SendTo(room.AnchorId, begin);
        }

        // The price of a call that has lasted ms: the first minute whole, then half a minute's price
        // for each half minute begun (VideoChatMgr.CalculationMoney)
        private int CallCost(CallRoom room, long ms)
        {
            return ms < CallMinuteMs ? room.Price : (int)(room.Price * (ms * 2 / CallMinuteMs + 1) / 2);
        }

        /// <summary>Charges the payer what the call has cost so far (at most all it has) and credits the anchor; false when that was not enough.</summary>
        private bool Charge(CallRoom room)
        {
            Account payer = AccountsById[room.PayerId];
            int due = CallCost(room, NowMs() - room.BeginTime) - room.Record.money;
            int paid = due < payer.Money ? due : payer.Money;
            payer.Money -= paid;
            AccountsById[room.AnchorId].IncomeMoney += paid;
            room.Record.money += paid;
            return paid == due;
        }

        // on each heartbeat of a member of a running call; a payer out of money ends it
        private void ChargeCall(Session session)
        {
            CallRoom room = RoomOf(session);
            if (room != null && room.BeginTime != 0 && !Charge(room))
            {
                EndCall(room, (byte)E_OVER_CALL_TYPE.TIP_NO_MONEY, 0);
            }
        }

        // the end for both (the sender's reason), the record closed, the balances after the call
        private void EndCall(CallRoom room, byte overType, byte errorType)
        {
            if (room == null)
            {
                return;
            }
            VideoChatInfo record = room.Record;
            Rooms.Remove(record.callID);
            Rooms.Remove(record.answerID);
            record.endTime = NowMs();
            record.beginTime = room.BeginTime != 0 ? room.BeginTime : record.endTime;
            LTC_OverCallMsg msg = new LTC_OverCallMsg();
            msg.roomID = record.roomID;
            msg.overType = overType;
            msg.errorType = errorType;
            SendTo(record.callID, msg);
            SendTo(record.answerID, msg);
            if (record.money > 0)
            {
                AddMoneyChange(room.PayerId, room.AnchorId, record.money, 1); // the call's line in both bills (GameServer.Money.cs)
            }
            PushInfo(AccountsById[room.PayerId], E_USER_INFO_TYPE.MONEY);
            PushInfo(AccountsById[room.AnchorId], E_USER_INFO_TYPE.INCOME_MONEY);
        }

        // a member logged out or lost its connection
        private void LeaveCall(int userId)
        {
            CallRoom room;
            if (Rooms.TryGetValue(userId, out room))
            {
                EndCall(room, (byte)E_OVER_CALL_TYPE.OTHER_DOWN, 0);
            }
        }

        // the price of the server's table, from the giver to the receiver's income and gift counts
        private void GiveGift(Session session, CTL_GiveGiftMsg msg)
        {
            Account giver = AccountOf(session);
            Account receiver;
            int index = Gifts.FindIndex(g => g.giftID == msg.giftID);
            if (giver == null || index < 0 || !AccountsById.TryGetValue(msg.userID, out receiver))
            {
                return;
            }
            int price = Gifts[index].giftMoney;
            if (giver.Money < price)
            {
                LTC_ShowTipsMsg tip = new LTC_ShowTipsMsg();
                tip.type = 2;
                session.Send(tip);
                return;
            }
            giver.Money -= price;
            receiver.IncomeMoney += price;
            AddMoneyChange(giver.UserId, receiver.UserId, price, 2);
            string[] counts = TextUtil.splitStr(receiver.GiftInfo, 1);
            int[] gifts = new int[Gifts.Count];
            for (int i = 0; i < counts.Length && i < gifts.Length; i++)
            {
                gifts[i] = int.Parse(counts[i]);
            }
            gifts[index]++;
            receiver.GiftInfo = string.Join(";", gifts);
            PushInfo(receiver, E_USER_INFO_TYPE.GIFT_INFO);
            LTC_GiveGiftSuccessMsg reply = new LTC_GiveGiftSuccessMsg();
            reply.giftID = msg.giftID;
            reply.giftMoney = price;
            session.Send(reply);
        }

        private void HideVideoChat(Session session, CTL_HideVideoChatMsg msg)
        {
            CallRoom room = RoomOf(session);
            if (room != null)
            {
                LTC_HideVideoChatMsg reply = new LTC_HideVideoChatMsg();
                reply.isHide = msg.isHide;
                SendTo(room.Other(session.UserId), reply);
            }
        }

        // getType 0, the user's calls, newest first (1 and 2 ask for the bill's money records, GameServer.Money.cs)
        private void GetVideoChatID(Session session, CTL_GetVideoChatIDMsg msg)
        {
            if (msg.getType != 0)
            {
                SendMoneyChangeIDs(session, msg.getType);
                return;
            }
            LTC_GetVideoChatIDMsg reply = new LTC_GetVideoChatIDMsg();
            reply.getType = msg.getType;
            for (int i = CallRecords.Count - 1; i >= 0; i--)
            {
                if (CallRecords[i].callID == session.UserId || CallRecords[i].answerID == session.UserId)
                {
                    reply.idList.Add(CallRecords[i].roomID);
                }
            }
            session.Send(reply);
        }

        // the asked records with the other party's sex and call state
        private void GetVideoChatList(Session session, CTL_GetVideoChatListMsg msg)
        {
            if (msg.getType != 0)
            {
                SendMoneyChanges(session, msg);
                return;
            }
            LTC_GetVideoChatListNewMsg reply = new LTC_GetVideoChatListNewMsg();
            foreach (string id in msg.idList)
            {
                VideoChatInfo record = CallRecords.Find(r => r.roomID == id);
                if (record != null)
                {
                    VideoChatInfoNew item = new VideoChatInfoNew();
                    item.chatInfo = record;
                    int other = record.callID == session.UserId ? record.answerID : record.callID;
                    item.sex = AccountsById[other].Sex;
                    item.stat = CallState(other);
                    reply.chatList.Add(item);
                }
            }
            session.Send(reply);
        }
    }

    /// <summary>One call from the ring to the end; both members map to it in GameServer.Rooms.</summary>
    public class CallRoom
    {
        public readonly VideoChatInfo Record = new VideoChatInfo(); // what the call history lists; money = paid so far
        public int PayerId;
        public int AnchorId;
        public int Price;                                            // per minute: the anchor's ChargeStandard
        public bool Answered;
        public readonly HashSet<int> Pushed = new HashSet<int>();    // streams up (CTL_PushSuccessMsg)
        public readonly HashSet<int> Ready = new HashSet<int>();     // first frame shown (CTL_CanBeginMsg)
        public long BeginTime;                                       // 0 until LTC_BeginTimeMsg

        public int Other(int userId)
        {
            return userId == Record.callID ? Record.answerID : Record.callID;
        }
    }
}
