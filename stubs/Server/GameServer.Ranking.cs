// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: rankings: the three tab names and the boards,
// computed from the accounts' income and spending in the money changes (GameServer.Money.cs:
// calls, gifts, chats); a board's full list and its users six at a time.
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
    public partial class GameServer
    {
        public const int RankMaxNum = 100;        // users a board ranks; its card carries the first 10

        // the home page's tabs: tab i is rankTypeID i (E_RANK_TYPE)
        private static readonly string[] RankTypeNames = { "热门", "技能", "财富" };

        // the boards: rankID, name, tab, type (1 income "get", 2 spending "use"), rankRule as the money cards read it
        // (income 3 week, 4 total, 5 day, 6 month; spending 5 total, 6 week, 7 day, 8 month) and the amount it ranks by.
        // Tab 3's income boards come with the home boards, its spending boards on request type 2.
        private static readonly (int id, string name, int tab, byte type, byte rule, Func<UserItemInfo, int> amount)[] Boards =
        {
            (101, "今日之星", 1, 1, 5, u => u.dayIncome), (102, "本月之星", 1, 1, 6, u => u.monthIncome), (103, "今日土豪", 1, 2, 7, u => u.dayExpenditure),
            (111, "人气主播", 2, 1, 4, u => u.grossIncome), (112, "本月土豪", 2, 2, 8, u => u.monthExpenditure),
            (121, "日收入榜", 3, 1, 5, u => u.dayIncome), (122, "周收入榜", 3, 1, 3, u => u.weekIncome), (123, "总收入榜", 3, 1, 4, u => u.grossIncome),
            (131, "日消费榜", 3, 2, 7, u => u.dayExpenditure), (132, "周消费榜", 3, 2, 6, u => u.weekExpenditure), (133, "总消费榜", 3, 2, 5, u => u.totalExpenditure),
        };

        partial void RegisterRanking()
        {
            On<CTL_GetRankingTotalInfoMsg>((session, msg) => SendBoards(session, msg.type));
            On<CTL_GetRankingInfoMsg>(GetRankingInfo);
            On<CTL_GetRankingUserInfoMsg>(GetRankingUserInfo);
        }

        // on connecting the client gets the tab names and the home boards unasked (it asks for neither when it starts)
        private void PushRanking(Session session)
        {
            LTC_RankingTypeListMsg types = new LTC_RankingTypeListMsg();
            for (int i = 0; i < RankTypeNames.Length; i++)
            {
                types.rankList.Add(new RankingTypeInfo { rankTypeID = i + 1, rankName = RankTypeNames[i] });
            }
            session.Send(types);
            lock (Sync)
            {
                SendBoards(session, 1);
            }
        }

        /// <summary>
        /// What others see of an account, with its income and spending of today, this week, this month and in all: what
        /// it paid another user or the platform, and what another user paid it (a recharge is neither).
        /// </summary>
        private UserItemInfo RankItem(Account account)
        {
            UserItemInfo info = ToItemInfo(account);
            DateTime day = DateTime.Today;
            DateTime week = day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
            DateTime month = day.AddDays(1 - day.Day);
            foreach (MoneyChangeInfo change in MoneyChanges)
            {
                if (change.consumerID == 0 || change.consumerID != account.UserId && change.beneficiaryID != account.UserId)
                {
                    continue;
                }
                DateTime time = DateTime.Parse(change.createTime);
                int money = change.money;
                int inDay = time >= day ? money : 0, inWeek = time >= week ? money : 0, inMonth = time >= month ? money : 0;
                if (change.beneficiaryID == account.UserId)
                {
                    info.grossIncome += money; info.weekIncome += inWeek; info.dayIncome += inDay; info.monthIncome += inMonth;
                }
                else
                {
                    info.totalExpenditure += money; info.weekExpenditure += inWeek; info.dayExpenditure += inDay; info.monthExpenditure += inMonth;
                }
            }
            return info;
        }

        // the users with an amount on the board, the highest first (at most RankMaxNum)
        private List<UserItemInfo> Ranked(int board)
        {
            Func<UserItemInfo, int> amount = Boards[board].amount;
            List<UserItemInfo> users = new List<UserItemInfo>();
            foreach (Account account in AccountsById.Values)
            {
                UserItemInfo info = RankItem(account);
                if (account.UserId != SystemUserId && amount(info) > 0)
                {
                    users.Add(info);
                }
            }
            users.Sort((a, b) => amount(a) != amount(b) ? amount(b) - amount(a) : a.userID - b.userID);
            return users.GetRange(0, Math.Min(users.Count, RankMaxNum));
        }

        // type 1 the home tabs' boards and tab 3's income boards, type 2 tab 3's spending boards; each with its top 10
        private void SendBoards(Session session, byte type)
        {
            LTC_RankingTotalInfoMsg reply = new LTC_RankingTotalInfoMsg();
            reply.type = type;
            for (int i = 0; i < Boards.Length; i++)
            {
                if (Boards[i].tab == 3 ? Boards[i].type != type : type != 1)
                {
                    continue;
                }
                RankingRuleInfo board = new RankingRuleInfo();
                board.rankID = Boards[i].id;
                board.rankName = Boards[i].name;
                board.rankRule = Boards[i].rule;
                board.rankMaxNum = RankMaxNum;
                board.type = Boards[i].type;
                board.rankTypeID = Boards[i].tab;
                List<UserItemInfo> users = Ranked(i);
                board.rankUserInfoList = users.GetRange(0, Math.Min(users.Count, 10));
                board.rankUserInfoList.ForEach(u => board.rankUserList.Add(u.userID));
                reply.rankingInfos.Add(board);
            }
            session.Send(reply);
        }

        // the ids of a board's users in rank order (the board is named by rankID)
        private void GetRankingInfo(Session session, CTL_GetRankingInfoMsg msg)
        {
            LTC_RankingInfoMsg reply = new LTC_RankingInfoMsg();
            reply.type = msg.rankType;
            int board = Array.FindIndex(Boards, b => b.id == msg.rankID);
            if (board >= 0)
            {
                Ranked(board).ForEach(u => reply.userIDs.Add(u.userID));
            }
            session.Send(reply);
        }

        // the asked users in the asked order; always answered, or the list stops paging
        private void GetRankingUserInfo(Session session, CTL_GetRankingUserInfoMsg msg)
        {
            LTC_RankingUserInfoMsg reply = new LTC_RankingUserInfoMsg();
            reply.type = msg.type;
            foreach (int id in msg.userIDs)
            {
                Account account;
                if (id != SystemUserId && AccountsById.TryGetValue(id, out account))
                {
                    reply.userInfos.Add(RankItem(account));
                }
            }
            session.Send(reply);
        }
    }
}
