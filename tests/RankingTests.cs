/*
 * Checks the logged-out home page's ranking tabs, board heads and money cards, the full-list
 * panel, and the anchor no-disturb switch. User adds accounts straight into the server's map, and
 * Pay records a gift as a money change that can be backdated by some days. Together these set up
 * day, week, month and total rankings before the client asks for them. Count tells how often a
 * request name reached the server, which shows when the client asks again. WaitRows polls the
 * screen text because rows fill over several frames. Card turns a money card into "name amount"
 * pairs for comparison.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

// The home page's ranking tabs and boards, the money cards, the full list of a
// board, against the server stand-in; the ranked users are accounts test code made, with income and spending.
public class RankingTests : ServerTests
{
    // An account test code made: an anchor of that price, with an introduction, when a price is given.
    private Account User(string name, int price = 0)
    {
        lock (_server.Sync)
        {
            Account account = new Account { UserId = _server.NextUserId++, Name = name };
            if (price > 0)
            {
                // A price makes the account an anchor with an introduction. Boards show
                // "name:introduction" and a price only for anchors.
                account.UserState = (byte)E_USER_STATE.ANCHOR;
                account.ChargeStandard = price;
                account.Information = "hello";
            }
            _server.AccountsById[account.UserId] = account;
            return account;
        }
    }

    // The payer gave the user money (a gift), now or days ago, as the server records it.
    private void Pay(Account payer, Account user, int money, int daysAgo = 0)
    {
        lock (_server.Sync)
        {
            // AddMoneyChange appends to MoneyChanges, so [^1] on the next line is the change just
            // added.
            _server.AddMoneyChange(payer.UserId, user.UserId, money, 2);
            // The created time is set back by daysAgo. A 40-day-old payment falls outside the day
            // and week boards but still counts in the totals: 300 today plus 1000 forty days ago
            // gives 300, 300 and 1300.
            _server.MoneyChanges[^1].createTime = DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    private int Count(string request)
    {
        // Counts exact matches of the request name.
        lock (_server.Sync) return _server.Received.Count(r => r == request);
    }

    // A phone that just started (logged out): the home page with the pushed tabs and boards.
    private static PlayerProcess Home()
    {
        // A new process that has not registered starts on FirstPanel, and closing that panel lands
        // on the home page.
        PlayerProcess player = new PlayerProcess();
        player.WaitScreen("FirstPanel");
        player.Do("click btnClose");
        player.WaitScreen("txtItem1 \"热门\"");
        return player;
    }

    // Waits until the screen matches the pattern n times (heads and card places fill one a frame); returns the screen.
    private static string WaitRows(PlayerProcess player, string pattern, int n)
    {
        string screen = player.Show();
        // Reads the screen again at most 200 more times. It returns the last screen even when the
        // count is not reached, so the caller's assertions fail instead of the test hanging.
        for (int i = 0; i < 200 && Regex.Matches(screen, pattern).Count < n; i++) screen = player.Show();
        return screen;
    }

    // The ten places of a money card, "name amount" each.
    private static string Card(string screen, string board)
    {
        // Starts at the card's title line, takes the first 20 name and money lines, and pairs them
        // into ten places.
        return string.Join(", ", screen.Substring(screen.IndexOf("txtRankName \"" + board + "\"")).Split('\n')
            .Where(l => l.StartsWith("  txtName ") || l.StartsWith("  txtMoney ")).Take(20)
            .Select(l => l.Substring(l.IndexOf('"')).Trim('"')).Chunk(2).Select(p => p[0] + " " + p[1]));
    }

    private static string Empty(int places)
    {
        // Empty(8) adds eight ", 暂无 0" places, so that "B 300, C 200" plus Empty(8) makes ten.
        return string.Concat(Enumerable.Repeat(", 暂无 0", places));
    }

    [Fact]
    public void HomeTabShowsTypeNamesAndBoardsWithSixHeads()
    {
        Account payer = User("P");
        // Seven users are paid 10 to 70. A7, the highest, is the only anchor, and A1, the lowest,
        // is left out of the six heads.
        for (int i = 1; i <= 7; i++) Pay(payer, User("A" + i, i == 7 ? 100 : 0), i * 10);
        using (PlayerProcess player = Home())
        {
            string screen = WaitRows(player, "txtName \"A", 12);
            Assert.Contains("txtItem1 \"热门\"\n  togItem2 isOn=False\n  txtItem2 \"技能\"\n  togItem3 isOn=False\n  txtItem3 \"财富\"", screen);
            Assert.Matches("txtTitle \"今日之星\"\n  btnMore \\[button\\]\n(.*\n)*?  txtName \"A7:hello\"\n  txtMoney \"100虾米/每分钟\"", screen);
            Assert.Equal(2, Regex.Matches(screen, "txtName \"A2:\"").Count); // today's and this month's, six each
            Assert.DoesNotContain("txtName \"A1:\"", screen);
            Assert.Equal(2, Regex.Matches(screen, "txtMoney").Count);       // anchors only
            Assert.Matches("txtTitle \"今日土豪\"\n  btnMore \\[button\\]\n  btnHead \\[button\\]\n  imgHead \\[image\\]\n  txtName \"P:\"", screen);
            Assert.DoesNotContain("txtNoInfo", screen);
        }
    }

    [Fact]
    public void TabsAskForTheirBoardsAndMoneyCardsShowAmountsByRule()
    {
        Account payer = User("D"), b = User("B");
        Pay(payer, b, 300);
        Pay(payer, b, 1000, 40);
        Pay(payer, User("C"), 200);
        using (PlayerProcess player = Home())
        {
            player.Do("click togItem2");
            // The second tab shows this month's top spender, D.
            string screen = WaitRows(player, "txtTitle \"本月土豪\"\n(.*\n)*?  txtName \"D:\"", 1);
            Assert.Contains("txtTitle \"人气主播\"", screen);
            Assert.DoesNotContain("今日之星", screen);

            player.Do("click togItem3");
            screen = WaitRows(player, "txtName \"C\"", 3);
            Assert.Equal("B 300, C 200" + Empty(8), Card(screen, "日收入榜"));
            Assert.Equal("B 300, C 200" + Empty(8), Card(screen, "周收入榜"));
            Assert.Equal("B 1300, C 200" + Empty(8), Card(screen, "总收入榜"));

            player.Do("click togUse");
            screen = WaitRows(player, "txtName \"D\"", 3);
            Assert.Contains("togGet isOn=False", screen);
            Assert.Equal("D 500" + Empty(9), Card(screen, "日消费榜"));
            Assert.Equal("D 500" + Empty(9), Card(screen, "周消费榜"));
            Assert.Equal("D 1500" + Empty(9), Card(screen, "总消费榜"));
            Assert.DoesNotContain("收入榜", screen);

            player.Do("click togGet");
            screen = WaitRows(player, "txtName \"C\"", 3);
            Assert.Contains("togUse isOn=False", screen);
            Assert.Equal(4, Count("CTL_GetRankingTotalInfoMsg"));
        }
    }

    [Fact]
    public void PullDownAsksAgain()
    {
        using (PlayerProcess player = Home())
        {
            // With no payments, all three boards show the no-data text.
            Assert.Equal(3, Regex.Matches(WaitRows(player, "txtNoInfo \"暂无数据\"", 3), "txtNoInfo").Count);
            Account payer = User("P");
            Pay(payer, User("E"), 10);
            // Dragging down asks for the boards again, so the payment made after the page opened
            // shows up.
            player.Do("drag MyScrollView -300");
            WaitRows(player, "txtName \"E:\"", 2);
            player.Do("click togItem3");
            player.WaitScreen("txtName \"E\"");
            Pay(payer, User("F"), 20);
            player.Do("drag MyScrollViewN -300");
            // F's 20 ranks above E's 10 on today's income card.
            Assert.Equal("F 20, E 10" + Empty(8), Card(WaitRows(player, "txtName \"F\"(.*\n)*?  txtName \"E\"", 3), "日收入榜"));
            Assert.Equal(3, Count("CTL_GetRankingTotalInfoMsg"));
        }
    }

    [Fact]
    public void MoreListsTheBoardSixAtATimeWithRowActions()
    {
        using (PlayerProcess player = Players.Register(_server, "13600000001"))
        {
            // The balance is set on the server and pushed to the client before the row's call
            // button is used.
            lock (_server.Sync) _server.AccountsByPhone["13600000001"].Money = 500;
            _server.PushInfo(_server.AccountsByPhone["13600000001"], E_USER_INFO_TYPE.MONEY);
            Account payer = User("P"), top = User("A7", 100);
            Pay(payer, top, 70, 40);
            for (int i = 6; i >= 1; i--) Pay(payer, User("A" + i), i * 10, 40);
            player.Do("click togItem2");      // all paid 40 days ago: none this month
            WaitRows(player, "txtName \"A", 6);
            player.Do("click item2/btnMore");
            // Every payment is 40 days old, so the month board is empty and its more button shows
            // only a tip.
            player.WaitFor("native: ShowCenterTips(该榜单暂无数据 请稍后再试)");

            player.Do("click item1/btnMore");
            string screen = player.WaitScreen("txtName \"A3\"");
            Assert.Contains("RankingPanel\n  btnClose [click]\n  txtName \"人气主播\"", screen);
            // An anchor row shows its price and introduction. A row for a non-anchor shows 0 and
            // an empty introduction.
            Assert.Contains("txtName \"A7\"\n  txtMoney \"100虾米/分钟\"\n  imgBk2 [image]\n  txtInformation \"hello\"", screen);
            Assert.Contains("txtName \"A6\"\n  txtMoney \"0虾米/分钟\"\n  txtInformation \"\"", screen);
            Assert.DoesNotContain("\"A2\"", screen.Substring(screen.IndexOf("RankingPanel")));
            player.Do("click RankingPanel/btnItem");
            player.WaitScreen("txtID \"" + top.UserId + "\"");
            player.Do("back");
            player.Do("click RankingPanel/btnMsg");
            player.WaitScreen("SendMsgPanel");
            player.Do("back");
            player.Do("click RankingPanel/btnCall");
            Players.WaitUntil(() => StartTests.Received(_server, "CTL_CallUserMsg"), "the call asked for");

            player.Do("wait 1");
            player.Do("drag RankingPanel/MyScrollView 300");  // pulled up at the end: the next six (one left)
            // The second page is a second CTL_GetRankingUserInfoMsg request.
            Players.WaitUntil(() => Count("CTL_GetRankingUserInfoMsg") == 2, "the second page");
            player.Do("wait 1");
            player.Do("drag RankingPanel/MyScrollView 1000");
            player.WaitScreen("txtName \"A1\"");
            player.Do("click btnClose");
            Assert.DoesNotContain("RankingPanel", player.Show());
        }
    }

    [Fact]
    public void HeadsAndCardPlacesOpenProfiles()
    {
        Account payer = User("P");
        Account[] users = Enumerable.Range(1, 4).Select(i => User("G" + i)).ToArray();
        // Payments of 40, 30, 20 and 10 put G1 through G4 in places one to four.
        for (int i = 0; i < 4; i++) Pay(payer, users[i], 40 - i * 10);
        using (PlayerProcess player = Home())
        {
            WaitRows(player, "txtName \"G4:\"", 2);
            player.Do("click item1/UserHead1/btnHead");
            player.WaitScreen("txtID \"" + users[0].UserId + "\"");
            player.Do("back");
            player.Do("click togItem3");
            WaitRows(player, "txtName \"G4\"", 3);
            player.Do("click TitleRankItem2/imgHead");
            player.WaitScreen("txtID \"" + users[1].UserId + "\"");
            player.Do("back");
            player.Do("click OneNewRankItem4");
            player.WaitScreen("txtID \"" + users[3].UserId + "\"");
            player.Do("back");
            // Clicking an empty place must not add a CTL_SeeUserInfoMsg request, so the count
            // checked below stays where the earlier clicks left it.
            player.Do("click OneNewRankItem5");   // an empty place
            player.Do("wait 1");
            Assert.Equal(2, Count("CTL_SeeUserInfoMsg"));
        }
    }

    [Fact]
    public void AnchorsNoDisturbSwitchSetsTheMark()
    {
        using (PlayerProcess player = Players.Register(_server, "13600000002"))
        {
            Account account;
            lock (_server.Sync) account = _server.AccountsByPhone["13600000002"];
            Assert.DoesNotContain("togOpenClose", player.Show());
            lock (_server.Sync) account.UserState = (byte)E_USER_STATE.WAITING;
            // Approving the WAITING account makes it an anchor, and the switch then appears on the
            // home page.
            _server.Approve(account.UserId);
            player.WaitScreen("togOpenClose isOn=False");
            player.Do("click togOpenClose");
            // Switching it on sets UserSet to the no-disturb mark, and switching it off sets it
            // back to 0.
            Players.WaitUntil(() => account.UserSet == MarkUtil.MARK_NOT_DISTURB, "no-disturb marked");
            Assert.Contains("togOpenClose isOn=True", player.Show());
            player.Do("click togOpenClose");
            Players.WaitUntil(() => account.UserSet == 0, "no-disturb unmarked");
        }
    }

    [Fact]
    public void LoginAndWebButtons()
    {
        using (PlayerProcess player = Home())
        {
            player.Do("click btnCZS");
            player.WaitFor("native: StartWebView(http://videochat.example/, 2, )");
            player.Do("click btnDLH");
            player.WaitScreen("LoginPanel");
        }
    }
}
