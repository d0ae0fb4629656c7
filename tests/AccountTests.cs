/*
 * Plays the client's account flows end to end. Each test starts one or more PlayerProcess
 * instances and drives them with text commands through Do. It then checks either the native calls
 * the client prints (WaitFor, Output) or its screen listing (Show, WaitScreen). The _server field,
 * inherited from the ServerTests base, holds the names of received requests, accounts, SMS codes
 * and online sessions, and the tests read those tables only while holding _server.Sync. Every test
 * uses a different phone number, and a process started from another one's DataDir begins with what
 * that one saved, which the auto-login and logout tests rely on.
 */
using System;
using System.Linq;
using ServerStandIn;
using Xunit;

// Login, register, password, logout, home tabs, Me page, played against the server stand-in.
public class AccountTests : ServerTests
{
    // Then Players.WaitCode gets the code of the next request.
    private void ForgetCode(string phone)
    {
        // Registration already leaves a code stored for its phone, so this removal comes before a
        // new code request, as in the forgotten-password test.
        lock (_server.Sync) _server.SmsCodes.Remove(phone);
    }

    private int Count(string request)
    {
        // Counts matching request names over the whole server run, not since the last call, so
        // callers compare against running totals, such as 1 after the first close and 2 after the
        // second.
        lock (_server.Sync) return _server.Received.Count(r => r == request);
    }

    private bool Online(string phone)
    {
        lock (_server.Sync)
        {
            // An unknown phone gives false, and a known phone counts as online only while its
            // account's UserId is a key of the session table.
            return _server.AccountsByPhone.TryGetValue(phone, out Account account) && _server.Online.ContainsKey(account.UserId);
        }
    }

    [Fact]
    public void FirstRunPanelCloses()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.WaitScreen("FirstPanel");
            player.Do("click btnClose");
            // The first-run panel closes straight to the home page, with no login panel opened in
            // its place.
            string screen = player.Show();
            Assert.DoesNotContain("FirstPanel", screen);
            Assert.DoesNotContain("LoginPanel", screen);
        }
    }

    [Fact]
    public void PhoneStepChecksAgreementAndNumber()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.WaitScreen("FirstPanel");
            player.Do("click btnZhu");
            // A valid 11-digit number is refused while the agreement toggle is off.
            player.Do("type inputPhoneNum 13800000000");
            player.Do("click btnLogin");
            player.WaitFor("native: ShowCenterTips(请阅读并同意用户协议)");
            player.Do("click togAgree");
            // After the agreement is ticked, a 7-digit number fails the number check, and so does
            // an empty field, since a type command with no text clears it.
            player.Do("type inputPhoneNum 1380000");
            player.Do("click btnLogin");
            player.WaitFor("native: ShowCenterTips(请输入正确的手机号码)");
            player.Do("type inputPhoneNum");
            player.Do("click btnLogin");
            player.WaitFor("native: ShowCenterTips(请输入正确的手机号码)");
            // No login request ever reached the server, so all three refusals happened in the
            // client.
            Assert.Equal(0, Count("CTL_LoginOrRegisterByPhoneMsg"));
        }
    }

    [Fact]
    public void RegisterChecksPasswordAndCodeThenLogsIn()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.WaitScreen("FirstPanel");
            player.Do("click btnZhu");
            player.Do("click togAgree");
            player.Do("type inputPhoneNum 13800000001");
            player.Do("click btnLogin");
            player.WaitScreen("RegisterPanel");
            player.Do("click btnGetVC");
            string code = Players.WaitCode(_server, "13800000001");
            Assert.Matches("txtGetVC \"[0-9]+s\"", player.Show()); // the countdown
            player.Do("click togAgree");
            player.Do("type inputVC " + code);
            // The three bad passwords cover each rule: a special character, 5 characters (one
            // below the minimum of 6) and 33 characters (one above the maximum of 32).
            player.Do("type inputPW abc#123");
            player.Do("click btnRegister");
            player.WaitFor("native: ShowCenterTips(密码不能包含特殊字符和中文)");
            player.Do("type inputPW abc12");
            player.Do("click btnRegister");
            player.WaitFor("native: ShowCenterTips(密码长度为6~32位的数字和字母)");
            player.Do("type inputPW " + new string('a', 33));
            player.Do("click btnRegister");
            player.WaitFor("native: ShowCenterTips(密码长度为6~32位的数字和字母)");
            // Picks a code that is surely wrong: if the real code is "1111" it sends "2222",
            // otherwise "1111".
            player.Do("type inputVC " + (code == "1111" ? "2222" : "1111"));
            player.Do("type inputPW abc123");
            player.Do("click btnRegister");
            player.WaitFor("native: ShowCenterTips(验证码错误！)");
            player.Do("type inputVC " + code);
            player.Do("click btnRegister");
            player.WaitFor("native: ShowCenterTips(登录成功)");
            Assert.True(Online("13800000001"));
            Assert.DoesNotContain("RegisterPanel", player.Show());
        }
    }

    [Fact]
    public void PasswordLoginChecksPassword()
    {
        // Only the account is needed, so the registering process is disposed at once; the later
        // login with abc123 succeeds with the password this registration left.
        Players.Register(_server, "13800000002").Dispose();
        using (PlayerProcess player = Players.StartLogin("13800000002"))
        {
            player.Do("type inputPasswPasswNum wrong99");
            player.Do("click btnLogin");
            player.WaitFor("native: ShowCenterTips(密码错误！)");
            player.Do("type inputPasswPasswNum abc123");
            player.Do("click btnLogin");
            player.WaitFor("native: ShowCenterTips(登录成功)");
            Assert.True(Online("13800000002"));
        }
    }

    [Fact]
    public void ForgottenPasswordIsChangedByCode()
    {
        Players.Register(_server, "13800000003").Dispose();
        using (PlayerProcess player = Players.StartLogin("13800000003"))
        {
            player.Do("click btnForget");
            player.WaitScreen("ChangePwPanel");
            ForgetCode("13800000003");
            player.Do("click btnGetVC");
            string code = Players.WaitCode(_server, "13800000003");
            // The same sure-wrong code choice as in registration, so the server refuses the change
            // before the right code is sent.
            player.Do("type inputVC " + (code == "1111" ? "2222" : "1111"));
            player.Do("type inputPW newpass1");
            player.Do("click btnChange");
            player.WaitFor("native: ShowCenterTips(验证码错误！)");
            player.Do("type inputVC " + code);
            player.Do("click btnChange");
            player.WaitFor("native: ShowCenterTips(登录成功)");
            // The new password is checked in the server's account table rather than on screen.
            lock (_server.Sync) Assert.Equal("newpass1", _server.AccountsByPhone["13800000003"].Password);
        }
    }

    [Fact]
    public void ClosingLoginPanelsCancelsLogin()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.WaitScreen("FirstPanel");
            player.Do("click btnZhu");
            // The path names the panel, because the first-run panel has a btnClose too.
            player.Do("click LoginPanel/btnClose");
            Players.WaitUntil(() => Count("CTL_CancelLoginMsg") == 1, "login panel's close");
            // With no one logged in, the Me tab brings back the phone step, so the register panel
            // can be reached for the second cancel.
            player.Do("click btnSelfCenter");
            player.Do("click togAgree");
            player.Do("type inputPhoneNum 13800000004");
            player.Do("click btnLogin");
            player.WaitScreen("RegisterPanel");
            player.Do("click RegisterPanel/btnClose");
            Players.WaitUntil(() => Count("CTL_CancelLoginMsg") == 2, "register panel's close");
            Assert.DoesNotContain("RegisterPanel", player.Show());
        }
    }

    [Fact]
    public void UserAgreementOpensAndCloses()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.WaitScreen("FirstPanel");
            player.Do("click btnZhu");
            player.Do("click btnRule");
            player.WaitScreen("UserRulePanel");
            player.Do("click btnSure");
            string screen = player.Show();
            Assert.DoesNotContain("UserRulePanel", screen);
            Assert.Contains("LoginPanel", screen);
        }
    }

    [Fact]
    public void AfterLoginTheClientReportsAndLogsInAgainByItself()
    {
        PlayerProcess first = Players.Register(_server, "13800000005");
        int id;
        lock (_server.Sync) id = _server.AccountsByPhone["13800000005"].UserId;
        // The socket call carries the host, the port and the new account's UserId.
        Assert.Contains("native: startBackgroundSocket(localhost, 52014, " + id + ")", first.Output);
        Players.WaitUntil(() => Count("CTL_UserFromPlatMsg") == 1 && Count("CTL_RequestOffLineMsgMsg") == 1
            && Count("CTL_RequestFriendListMsg") == 1, "after-login requests");
        first.Do("quit");
        Assert.True(first.WaitExit());
        // The restart waits until the first session has ended, so being online again afterwards
        // can only come from the second process logging in by itself.
        Players.WaitUntil(() => !Online("13800000005"), "the first run's session ends");

        using (PlayerProcess again = new PlayerProcess(first.DataDir))
        {
            again.WaitFor("native: startBackgroundSocket");
            Players.WaitUntil(() => Online("13800000005"), "auto-login");
            // An automatic login shows no success tip and skips the first-run panel.
            Assert.DoesNotContain("登录成功", again.Output);
            Assert.DoesNotContain("FirstPanel", again.Show());
        }
        // The first process is disposed only after the second, which started from its data folder.
        first.Dispose();
    }

    [Fact]
    public void PushTokenIsSentAfterLogin()
    {
        using (PlayerProcess player = Players.Register(_server, "13800000006"))
        {
            // Imitates the platform handing a push token to the Main object; the server stores it
            // on the account.
            player.Do("send Main InitPushDeviceToken token-42");
            Players.WaitUntil(() => { lock (_server.Sync) return _server.AccountsByPhone["13800000006"].PushToken == "token-42"; }, "push token");
        }
    }

    [Fact]
    public void PauseAndResumeAreReported()
    {
        using (PlayerProcess player = Players.Register(_server, "13800000007"))
        {
            player.Do("pause");
            player.Do("resume");
            player.Do("pause");
            Players.WaitUntil(() => Count("CTL_UserIsGoBackMsg") == 2, "the first pause is ignored, then resume and pause");
            // Single also proves that exactly one session is online; after the last pause it is
            // marked as gone to the background.
            lock (_server.Sync) Assert.True(_server.Online.Values.Single().IsBack);
        }
    }

    [Fact]
    public void LostConnectionReconnectsAndLogsInAgain()
    {
        using (PlayerProcess player = Players.Register(_server, "13800000008"))
        {
            // Stopping the server makes the client show the reconnect dialog. The server is
            // started again before the dialog's button is pressed, so the reconnect attempt finds
            // it.
            _server.Stop();
            player.WaitFor("native: ShowOneBtnTipDialog(提示, 连接断开,尝试重连, 确定)");
            _server.Start();
            player.Do("send Main OneBtnSure");
            Players.WaitUntil(() => Online("13800000008"), "logged in again after reconnecting");
        }
    }

    [Fact]
    public void LoginElsewhereLogsTheFirstPhoneOut()
    {
        using (PlayerProcess first = Players.Register(_server, "13800000009"))
        using (PlayerProcess second = Players.StartLogin("13800000009"))
        {
            second.Do("type inputPasswPasswNum abc123");
            second.Do("click btnLogin");
            second.WaitFor("native: ShowCenterTips(登录成功)");
            // Once the same phone logs in on a second process, the first process stops its
            // background socket.
            first.WaitFor("native: stopBackgroundSocket()");
            first.Do("click btnMsg");
            // The logged-out first process then asks for a login when its message tab is clicked.
            first.WaitScreen("LoginPanel");
        }
    }

    [Fact]
    public void LogoutClearsTheAccountAndGoesHome()
    {
        PlayerProcess player = Players.Register(_server, "13800000010");
        player.Do("click btnSelfCenter");
        player.WaitScreen("UserPanel");
        player.Do("click btnSetting");
        player.WaitScreen("SetPanel");
        player.Do("click btnLogOff");
        player.WaitFor("native: ShowTwoBtnTipDialog(提示, 确定退出吗?, 确定)");
        player.Do("send Main TwoBtnSure");
        player.WaitFor("native: stopBackgroundSocket()");
        player.Do("back"); // home is a tab page: the back key leaves it
        string screen = player.Show();
        Assert.Contains("RankMainPanel", screen);
        Assert.DoesNotContain("UserPanel", screen);
        // The logout reaches the server, so the session ends there as well.
        Players.WaitUntil(() => !Online("13800000010"), "logged out on the server");
        player.Do("quit");
        player.WaitExit();
        using (PlayerProcess again = new PlayerProcess(player.DataDir))
        {
            // A restart from the same data folder shows the first-run panel again, so no saved
            // login survived the logout.
            again.WaitScreen("FirstPanel");
        }
        player.Dispose();
    }

    [Fact]
    public void BottomTabsSwitchPagesAndKeepTheBars()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            player.WaitScreen("FirstPanel");
            player.Do("click btnClose");
            player.Do("click btnFriend");
            // Without a login, the friend tab opens the login panel instead of the friend page.
            player.WaitScreen("LoginPanel");
        }
        using (PlayerProcess player = Players.Register(_server, "13800000012"))
        {
            player.Do("click btnMsg");
            string screen = player.WaitScreen("MessagePanel");
            Assert.Contains("btnMain isOn=False", screen); // one tab on at a time
            Assert.Contains("btnMsg isOn=True", screen);
            Assert.DoesNotContain("RankMainPanel", screen);
            // Switching tabs swaps only the page; the main bar and the top title bar stay on
            // screen.
            Assert.Contains("MainPanel", screen);
            Assert.Contains("TopTitlePanel", screen);
            player.Do("click btnFriend");
            screen = player.WaitScreen("FriendPanel");
            Assert.DoesNotContain("MessagePanel", screen);
            player.Do("click btnSelfCenter");
            screen = player.WaitScreen("UserPanel");
            Assert.DoesNotContain("FriendPanel", screen);
            player.Do("back"); // the back key leaves the tab pages on screen
            Assert.Contains("UserPanel", player.Show());
            player.Do("click btnMain");
            screen = player.WaitScreen("RankMainPanel");
            Assert.DoesNotContain("UserPanel", screen);
            Assert.Contains("TopTitlePanel", screen);
            player.Do("back");
            // Clicking the tab that is already on does not switch it off, and its page stays.
            player.Do("click btnMain"); // the current tab stays on
            screen = player.Show();
            Assert.Contains("RankMainPanel", screen);
            Assert.Contains("btnMain isOn=True", screen);
        }
    }

    [Fact]
    public void MePageShowsTheUserAndOpensItsPanels()
    {
        using (PlayerProcess player = Players.Register(_server, "13800000013"))
        {
            int id;
            lock (_server.Sync) id = _server.AccountsByPhone["13800000013"].UserId;
            player.Do("click btnSelfCenter");
            string screen = player.WaitScreen("UserPanel");
            // The Me page shows the user's id, a default name made of "用户" followed by that id,
            // and a balance of 0.
            Assert.Contains("txtID \"" + id, screen);
            Assert.Contains("txtName \"用户" + id, screen);
            Assert.Contains("txtMoney \"0", screen);
            // Each pair is a Me page button and the panel it opens. The back key closes that panel
            // before the next click, and the UserPanel/ path keeps each click on the Me page's own
            // button.
            foreach (string[] pair in new[] { new[] { "btnSetting", "SetPanel" }, new[] { "btnShare", "SharePanel" },
                new[] { "btnOpinion", "FeedBackPanel" }, new[] { "btnAdd", "RechargePanel" }, new[] { "btnBoZhu", "AgreementPanel" } })
            {
                player.Do("click UserPanel/" + pair[0]);
                player.WaitScreen(pair[1]);
                player.Do("back");
            }
        }
    }
}
