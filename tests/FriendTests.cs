/*
 * Tests friend lists, friend requests, the blacklist, login pushes and user search with phone
 * processes against the test server, plus one test that calls the client's friend sort directly.
 * Server-side setup edits Account.Friends under _server.Sync. List writes a friendship onto both
 * accounts but a blacklist entry onto one, and NewUser adds accounts no phone plays, so lists can
 * hold chosen names. A phone sees such edits only after it logs in again, pulls a list down or
 * reopens a panel, so tests do one of these before asserting on the Show dump, which Panel cuts to
 * one panel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NPinyin;
using ServerStandIn;
using Xunit;

// Friend lists, friend requests, blacklist, friends' logins and finding a user, two phones
// against the server stand-in.
public class FriendTests : ServerTests
{
    private const string A = "13900000001", B = "13900000002";

    // Test code puts the second user on the first one's list (a friendship on both).
    private void List(string phone, int userId, byte type)
    {
        // Only FRIEND is mirrored; a BLACK entry stays on the first account's list alone.
        lock (_server.Sync)
        {
            _server.AccountsByPhone[phone].Friends[userId] = type;
            if (type == GameServer.FRIEND) _server.AccountsById[userId].Friends[Account(phone).UserId] = type;
        }
    }

    // Test code adds a user (no phone of it plays).
    private int NewUser(string name)
    {
        lock (_server.Sync)
        {
            // Ids come from the server's counter so they don't clash with registered ones. The
            // account is keyed by id only, since no phone logs in with it.
            Account user = new Account { UserId = _server.NextUserId++, Name = name };
            _server.AccountsById[user.UserId] = user;
            return user.UserId;
        }
    }

    // The part of the screen from a panel on.
    private static string Panel(string screen, string panel)
    {
        // Cuts the dump at the panel's line. If the panel is absent, IndexOf gives -1 and
        // Substring throws, which fails the test.
        return screen.Substring(screen.IndexOf("\n" + panel));
    }

    // The letters the lists group by: a Chinese name's pinyin initial, a Latin name's first letter, in that order.
    [Fact]
    public void NamesSortAndGroupByInitial()
    {
        // The pinyin lookups need the code page encodings, registered here.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); // as the engine stand-in does
        List<FriendInfo> friends = new List<FriendInfo>();
        foreach (string name in new[] { "李四", "张三", "amy", "刘五" }) friends.Add(new FriendInfo { friendName = name });
        // amy sorts first, the two L names next and the Z name last: A L L Z.
        friends.Sort(FriendMgr.GetInstance().SortFriend);
        Assert.Equal("A L L Z", string.Join(" ", friends.ConvertAll(f => Pinyin.GetInitials(f.friendName.Substring(0, 1)))));
        // many names of one initial and length: equal for the sort
        friends.Clear();
        // Four names, each repeated five times.
        for (int i = 0; i < 20; i++) friends.Add(new FriendInfo { friendName = "张" + (char)('一' + i % 4) });
        friends.Sort(FriendMgr.GetInstance().SortFriend);
        // The sort finishes with all 20 names kept.
        Assert.Equal(20, friends.Count);
    }

    // at login and pulled down
    [Fact]
    public void ListsShowByInitialAfterLogin()
    {
        PlayerProcess first = Players.Register(_server, A);
        // Two friends and a blacklisted user are set on the server before the phone logs in again.
        foreach (string name in new[] { "张三", "Amy", "李四" }) List(A, NewUser(name), name == "李四" ? GameServer.BLACK : GameServer.FRIEND);
        using (PlayerProcess player = Players.Restart(first))
        {
            player.Do("click MainPanel/btnFriend");
            string screen = Panel(player.WaitScreen("txtName \"张三\""), "FriendPanel");
            Assert.Contains("txtLetter \"Z\"", screen);
            Assert.Contains("txtLetter \"A\"", screen);
            Assert.Contains("txtName \"Amy\"", screen);
            // A blacklisted user is left out of the friend list.
            Assert.DoesNotContain("李四", screen);
            // Added after the list was shown, so it appears only once a pull-down asks for the
            // list again.
            List(A, NewUser("Bob"), GameServer.FRIEND);
            player.Do("wait 1");
            player.Do("drag MyScrollView -300"); // pulled down, the list is asked for again
            Assert.Contains("txtLetter \"B\"", player.WaitScreen("txtName \"Bob\""));
            player.Do("click btnSelfCenter");
            player.Do("click btnBlack");
            // The blacklist also groups by letter and holds no friend.
            screen = Panel(player.WaitScreen("txtName \"李四\""), "BlackOrderPanel");
            Assert.Contains("txtLetter \"L\"", screen);
            Assert.DoesNotContain("Amy", screen);
        }
    }

    // the request's checks, the other phone's red dots and request list, accepted on both phones
    [Fact]
    public void RequestIsCheckedSentAndAccepted()
    {
        using (PlayerProcess b = Players.Register(_server, B))
        using (PlayerProcess a = Players.Register(_server, A))
        {
            Players.OpenProfile(a, Account(A).UserId);
            a.Do("click btnFriend");
            // A request to oneself is refused.
            a.WaitFor("native: ShowCenterTips(不能添加自己为好友)");
            a.Do("back");
            Players.OpenProfile(a, Account(B).UserId);
            a.Do("click btnFriend");
            a.WaitFor("native: ShowCenterTips(好友请求已发送)");

            // b gets a red dot on the friends button, then another on the new-friend button
            // inside.
            b.WaitScreen("imgFriendTip");
            b.Do("click MainPanel/btnFriend");
            b.WaitScreen("imgNewTip");
            b.Do("click btnNewFriend");
            Assert.Contains("txtName \"用户" + Account(A).UserId + "\"", Panel(b.WaitScreen("btnPass"), "FriendAddPanel"));
            // Passing the request puts A in b's friend list and clears both dots.
            b.Do("click btnPass");
            string screen = b.WaitScreen("txtLetter");
            Assert.Contains("txtName \"用户" + Account(A).UserId + "\"", Panel(screen, "FriendPanel"));
            Assert.DoesNotContain("imgNewTip", screen);
            Assert.DoesNotContain("imgFriendTip", screen);

            a.Do("wait 0.5");
            // A's second request is refused now that they are friends, and A's own list shows B
            // once opened.
            a.Do("click btnFriend");
            a.WaitFor("native: ShowCenterTips(对方已是好友)");
            a.Do("back");
            a.Do("click MainPanel/btnFriend");
            a.WaitScreen("txtName \"用户" + Account(B).UserId + "\"");
        }
    }

    // a request not answered reaches the other phone again at login (with the head
    // picture of who asked); refused, it is gone
    [Fact]
    public void RequestWaitsForLoginAndIsRefused()
    {
        // b stays logged in while a asks, and is restarted later to receive the request again.
        PlayerProcess b = Players.Register(_server, B);
        using (PlayerProcess a = Players.Register(_server, A))
        {
            // A gets a head picture file on the server, to be shown beside its request.
            lock (_server.Sync) Account(A).Head = "h";
            Directory.CreateDirectory(Path.Combine(_server.FilesDir, Account(A).UserId.ToString()));
            File.WriteAllText(Path.Combine(_server.FilesDir, Account(A).UserId.ToString(), "h.jpg"), "jpeg");
            a.Do("click btnSearch");
            a.Do("type inputID " + Account(B).UserId);
            a.Do("click btnFind");
            a.WaitScreen("btnAddFriend");
            a.Do("click btnAddFriend");
            a.WaitFor("native: ShowCenterTips(请求已发送)");
            // The find panel closes once the request is sent.
            Assert.DoesNotContain("FindUserPanel", a.Show());
        }
        b.WaitScreen("imgFriendTip");
        using (b = Players.Restart(b))
        {
            b.WaitScreen("imgFriendTip");
            b.Do("click MainPanel/btnFriend");
            b.Do("click btnNewFriend");
            // After login, the request row shows A's picture directly above A's name.
            Assert.Contains("imgHead [picture]\n  txtName \"用户" + Account(A).UserId, b.WaitScreen("imgHead [picture]"));
            // Showing the picture must not log a coroutine that couldn't be started.
            Assert.DoesNotContain("Coroutine couldn't be started", b.Output);
            b.Do("click btnNotPass");
            string screen = b.Show();
            Assert.DoesNotContain("btnNotPass", screen);
            Assert.DoesNotContain("imgNewTip", screen);
            // The refusal reaches the server asynchronously; waits until the request is gone, and
            // no friendship was made.
            Players.WaitUntil(() => { lock (_server.Sync) return Account(B).FriendRequests.Count == 0; }, "the request is answered");
            lock (_server.Sync) Assert.Empty(Account(B).Friends);
        }
    }

    // a friend deleted (off both lists), a user taken off the blacklist
    [Fact]
    public void FriendAndBlacklistedUserAreDeleted()
    {
        using (PlayerProcess b = Players.Register(_server, B))
        using (PlayerProcess a = Players.Register(_server, A))
        {
            // B is A's friend and Tom is blacklisted; both phones open their lists first.
            List(A, Account(B).UserId, GameServer.FRIEND);
            List(A, NewUser("Tom"), GameServer.BLACK);
            b.Do("click MainPanel/btnFriend");
            b.WaitScreen("txtLetter");
            a.Do("click MainPanel/btnFriend");
            a.WaitScreen("txtLetter");
            // Edit mode, delete, and the editor button reads edit again; a second tap finds no
            // friends left.
            a.Do("click btnEditor");
            a.Do("click btnDel");
            a.WaitScreen("txtEditor \"编辑\"");
            a.Do("click btnEditor");
            a.WaitFor("native: ShowCenterTips(还没有好友)");
            // The deletion takes A off B's list too, and B's open list loses the entry.
            Players.WaitUntil(() => { lock (_server.Sync) return Account(B).Friends.Count == 0; }, "off both lists");
            b.Do("wait 0.5");
            Assert.DoesNotContain("txtLetter", b.Show());

            a.Do("click btnSelfCenter");
            a.Do("click btnBlack");
            a.WaitScreen("txtName \"Tom\"");
            // The same steps empty the blacklist, leaving A's Friends empty on the server.
            a.Do("click btnEditor");
            a.Do("click btnDel");
            a.WaitScreen("txtEditor \"编辑\"");
            a.Do("click btnEditor");
            a.WaitFor("native: ShowCenterTips(黑名单为空)");
            lock (_server.Sync) Assert.Empty(Account(A).Friends);
        }
    }

    // the profile's more menu opens and closes; the friend is blacklisted from it (not oneself)
    [Fact]
    public void MoreMenuBlacklists()
    {
        Players.Register(_server, B).Dispose();
        using (PlayerProcess a = Players.Register(_server, A))
        {
            List(A, Account(B).UserId, GameServer.FRIEND);
            a.Do("click MainPanel/btnFriend");
            a.WaitScreen("txtLetter");
            a.Do("click btnMain");
            Players.OpenProfile(a, Account(B).UserId);
            // The menu closes when its background imgMore is tapped, and also after btnWarning is
            // used.
            a.Do("click btnMore");
            Assert.Contains("btnWarning", a.Show());
            a.Do("click imgMore");
            Assert.DoesNotContain("btnWarning", a.Show());
            a.Do("click btnMore");
            a.Do("click btnWarning");
            Assert.DoesNotContain("btnWarning", a.Show());
            a.Do("click btnMore");
            // Blacklisting from the menu closes the menu.
            a.Do("click btnBlack");
            a.WaitFor("native: ShowCenterTips(请求已发送)");
            Assert.DoesNotContain("btnBlack", a.Show());
            a.Do("back");
            Players.OpenProfile(a, Account(B).UserId);
            a.Do("click btnFriend");
            a.WaitFor("native: ShowCenterTips(对方在你的黑名单中,请先从黑名单中将其移除)");
            // Blacklisting B also took A off B's list on the server.
            lock (_server.Sync) Assert.False(Account(B).Friends.ContainsKey(Account(A).UserId));

            a.Do("click btnMore");
            a.Do("back");
            a.Do("click btnSelfCenter");
            a.Do("click btnBlack");
            // B now shows in A's blacklist, and A's friend list is empty.
            Assert.Contains("txtName \"用户" + Account(B).UserId + "\"", Panel(a.WaitScreen("txtLetter"), "BlackOrderPanel"));
            a.Do("back");
            a.Do("click MainPanel/btnFriend");
            Assert.DoesNotContain("txtLetter", a.WaitScreen("FriendPanel"));
            a.Do("click btnSelfCenter");
            a.Do("click btnSelf");
            a.Do("click btnBlack");
            // Blacklisting oneself from one's own profile is refused.
            a.WaitFor("native: ShowCenterTips(不能对自己进行此操作)");
        }
    }

    // a friend's logout and login (its phone restarted) are pushed to the online friend
    [Fact]
    public void FriendsAreToldOfLoginAndLogout()
    {
        List<string> said = new List<string>();
        // Collects every line the server prints. The list is locked because the wait below reads
        // it while the server adds to it.
        _server.Output = line => { lock (said) said.Add(line); };
        PlayerProcess b = Players.Register(_server, B);
        using (PlayerProcess a = Players.Register(_server, A))
        {
            List(A, Account(B).UserId, GameServer.FRIEND);
            // The server's lines for B's logout and login being told to A, each indented by three
            // spaces.
            string[] pushes = { "   " + Account(B).UserId + " logged out, told " + Account(A).UserId, "   " + Account(B).UserId + " logged in, told " + Account(A).UserId };
            Players.Restart(b).Dispose();
            // The logout must come before the login, which is the order a restart of B's phone
            // produces.
            Players.WaitUntil(() => { lock (said) return said.IndexOf(pushes[0]) >= 0 && said.IndexOf(pushes[1]) > said.IndexOf(pushes[0]); }, "logout, then login pushed");
        }
    }

    // the search's checks; a user found shows name and introduction, opens its profile
    [Fact]
    public void FindUserChecksIdAndShowsTheUser()
    {
        Players.Register(_server, B).Dispose();
        lock (_server.Sync) Account(B).Information = "你好";
        using (PlayerProcess a = Players.Register(_server, A))
        {
            a.Do("click btnSearch");
            // Letters in the digits-only field leave it empty, hence the empty-ID tip.
            a.Do("type inputID 张三"); // a digits-only field
            a.Do("click btnFind");
            a.WaitFor("native: ShowCenterTips(请输入要查找的ID)");
            // Ten digits exceed the nine allowed.
            a.Do("type inputID 1234567890");
            a.Do("click btnFind");
            a.WaitFor("native: ShowCenterTips(ID最大位数为9位)");
            // A well-formed id that nobody has, so no user button appears.
            a.Do("type inputID 99");
            a.Do("click btnFind");
            a.WaitFor("native: ShowCenterTips(不存在此ID玩家)");
            Assert.DoesNotContain("btnUser", a.Show());
            Players.OpenProfile(a, Account(B).UserId);
            string screen = a.Show();
            // The found row and the opened profile both show B's introduction.
            Assert.Contains("txtName \"用户" + Account(B).UserId + "\"\n  txtInfo \"你好\"", Panel(screen, "FindUserPanel"));
            Assert.Contains("txtTip \"你好\"", Panel(screen, "UserInfoPanel"));
        }
    }
}
