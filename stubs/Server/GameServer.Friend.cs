// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: friend and black lists, friend requests (kept until answered, sent again at login), accept
// and reject, delete, blacklist, friends' logins and logouts.
using System.Collections.Generic;

namespace ServerStandIn
{
    public partial class GameServer
    {
        // Account.Friends types, as FriendMgr reads FriendInfo.friendType
        public const byte FRIEND = 0;
        public const byte BLACK = 1;
        public const byte EXPIRED = 2;            // LTC_AddFriendMsg only: the request is no longer waiting

        partial void RegisterFriend()
        {
            On<CTL_RequestFriendListMsg>(RequestFriendList);
            On<CTL_RequestAddFriendMsg>(RequestAddFriend);
            On<CTL_CheckAddFriendMsg>(CheckAddFriend);
            On<CTL_DelFriendMsg>(DelFriend);
            On<CTL_UpdateFriendTypeMsg>(UpdateFriendType);
        }

        /// <summary>A fresh FriendInfo bean of the account (each message writes its own copy).</summary>
        private FriendInfo FriendInfoOf(Account account, byte friendType)
        {
            FriendInfo info = new FriendInfo();
            info.friendID = account.UserId;
            info.friendName = account.Name;
            info.friendHead = account.Head;
            info.friendType = friendType;
            info.online = (byte)(Online.ContainsKey(account.UserId) ? 1 : 0);
            return info;
        }

        // after login, on the friend pages: the friend and black lists
        private void RequestFriendList(Session session, CTL_RequestFriendListMsg msg)
        {
            Account account = AccountOf(session);
            if (account == null)
            {
                return;
            }
            LTC_RequestFriendListMsg reply = new LTC_RequestFriendListMsg();
            foreach (KeyValuePair<int, byte> pair in account.Friends)
            {
                reply.friendList.Add(FriendInfoOf(AccountsById[pair.Key], pair.Value));
            }
            session.Send(reply);
        }

        // the request waits on the other account (not if it lists the caller already) and reaches it if online
        private void RequestAddFriend(Session session, CTL_RequestAddFriendMsg msg)
        {
            Account account = AccountOf(session);
            Account friend;
            if (account == null || !AccountsById.TryGetValue(msg.friendId, out friend) || friend == account
                || friend.Friends.ContainsKey(account.UserId) || friend.FriendRequests.Contains(account.UserId))
            {
                return;
            }
            friend.FriendRequests.Add(account.UserId);
            LTC_RequestAddFriendMsg push = new LTC_RequestAddFriendMsg();
            push.needCheckList.Add(FriendInfoOf(account, FRIEND));
            SendTo(friend.UserId, push);
        }

        // the answer ends the request; agreed -> friends on both lists, both told
        private void CheckAddFriend(Session session, CTL_CheckAddFriendMsg msg)
        {
            Account account = AccountOf(session);
            Account friend;
            if (account == null || !AccountsById.TryGetValue(msg.friendID, out friend))
            {
                return;
            }
            bool waiting = account.FriendRequests.Remove(friend.UserId);
            if (msg.isAgree == 0)
            {
                return;
            }
            LTC_AddFriendMsg reply = new LTC_AddFriendMsg();
            reply.friendInfo = FriendInfoOf(friend, waiting ? FRIEND : EXPIRED);
            session.Send(reply);
            if (waiting)
            {
                account.Friends[friend.UserId] = FRIEND;
                friend.Friends[account.UserId] = FRIEND;
                LTC_AddFriendMsg push = new LTC_AddFriendMsg();
                push.friendInfo = FriendInfoOf(account, FRIEND);
                SendTo(friend.UserId, push);
            }
        }

        // off the caller's friend or black list; a friendship ends on both lists
        private void DelFriend(Session session, CTL_DelFriendMsg msg)
        {
            Account account = AccountOf(session);
            byte type;
            if (account != null && account.Friends.TryGetValue(msg.friendID, out type))
            {
                Drop(account, msg.friendID);
                if (type == FRIEND)
                {
                    Unfriend(AccountsById[msg.friendID], account.UserId);
                }
            }
        }

        // friendID goes on the caller's black list, whatever friendType says; the caller gets it as
        // LTC_AddFriendMsg (a friend it had is taken off by the list it asks for next)
        private void UpdateFriendType(Session session, CTL_UpdateFriendTypeMsg msg)
        {
            Account account = AccountOf(session);
            Account friend;
            if (account == null || !AccountsById.TryGetValue(msg.friendID, out friend) || friend == account)
            {
                return;
            }
            account.Friends[friend.UserId] = BLACK;
            Unfriend(friend, account.UserId);
            LTC_AddFriendMsg reply = new LTC_AddFriendMsg();
            reply.friendInfo = FriendInfoOf(friend, BLACK);
            session.Send(reply);
        }

        /// <summary>The other side of an ended friendship drops it too (not a blacklisting of its own).</summary>
        private void Unfriend(Account account, int friendId)
        {
            byte type;
            if (account.Friends.TryGetValue(friendId, out type) && type == FRIEND)
            {
                Drop(account, friendId);
            }
        }

        /// <summary>Takes friendId off the account's lists and tells it, if online.</summary>
        private void Drop(Account account, int friendId)
        {
            account.Friends.Remove(friendId);
            LTC_DelFriendMsg msg = new LTC_DelFriendMsg();
            msg.friendID = friendId;
            SendTo(account.UserId, msg);
        }

        /// <summary>Each online user who lists this one is told of its login (1) or logout (0); at login it
        /// gets the requests still waiting for its answer.</summary>
        private void FriendLogin(int userId, byte online)
        {
            LTC_FriendLoginMsg msg = new LTC_FriendLoginMsg();
            msg.friendID = userId;
            msg.online = online;
            List<int> told = new List<int>();
            foreach (Account account in AccountsById.Values)
            {
                if (account.Friends.ContainsKey(userId) && SendTo(account.UserId, msg))
                {
                    told.Add(account.UserId);
                }
            }
            if (told.Count > 0)
            {
                Print("   " + userId + (online == 1 ? " logged in" : " logged out") + ", told " + string.Join(",", told));
            }
            if (online == 1 && AccountsById[userId].FriendRequests.Count > 0)
            {
                LTC_RequestAddFriendMsg requests = new LTC_RequestAddFriendMsg();
                foreach (int id in AccountsById[userId].FriendRequests)
                {
                    requests.needCheckList.Add(FriendInfoOf(AccountsById[id], FRIEND));
                }
                SendTo(userId, requests);
            }
        }
    }
}
