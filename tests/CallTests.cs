/*
 * Drives two phone processes through video calls against the test server. A caller taps the call
 * button on a profile, and the test then plays the plug-in by sending its callbacks (answer, push
 * and pull success, failures) to Main and waiting for the native calls each phone logs. User sets
 * up accounts by editing server state under _server.Sync and restarting the phone, so it logs in
 * with those values. For a call that connects, Rings, Begin and Ends run in that order. Each test
 * ends by reading the server's records (CallRecords, MoneyChanges, Rooms, IncomeMoney) under the
 * same lock.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

// Video calls between two phones (the plug-in's part played by its callbacks), gifts
// and the call history, against the server stand-in.
public class CallTests : ServerTests
{
    // A registered phone logged in again after test code gave it money and marks, or made it an
    // anchor of that price (its audit passed).
    private PlayerProcess User(string phone, int money = 0, int price = 0, int marks = 0)
    {
        // Registers first and edits the account only afterwards, because the server's entry keyed
        // by this phone exists only once registration is done.
        PlayerProcess first = Players.Register(_server, phone);
        // Server state is edited under _server.Sync, the lock these tests take around any change
        // to it.
        lock (_server.Sync)
        {
            Account account = _server.AccountsByPhone[phone];
            account.Money = money;
            account.UserSet = marks;
            // A price above zero makes the account an anchor that charges that price for a call. A
            // price of 0 leaves the user state as registration set it.
            if (price > 0)
            {
                account.UserState = (byte)E_USER_STATE.ANCHOR;
                account.ChargeStandard = price;
            }
        }
        // Restart logs the phone in again so it learns the new money, marks and state. The
        // returned process is the one the tests go on to use.
        return Players.Restart(first);
    }

    /// <summary>
    /// Opens the callee's profile and taps its call button. Every check and every ring in these
    /// tests starts from here.
    /// </summary>
    private static void CallFromProfile(PlayerProcess player, Account account)
    {
        Players.OpenProfile(player, account.UserId);
        player.Do("click btnCall");
    }

    // Both phones show the call being set up.
    private static void Rings(PlayerProcess caller, PlayerProcess callee)
    {
        // BeginPush on each phone shows the call being set up there. No stream has to succeed yet.
        caller.WaitFor("native: BeginPush(");
        callee.WaitFor("native: BeginPush(");
    }

    // The callee answers, both streams go up and both show the other's first frame: the call begins.
    private static void Begin(PlayerProcess caller, PlayerProcess callee)
    {
        // Follows the plug-in's sequence: the callee answers, both pushes report success, each
        // phone begins pulling the other, and the pulls' success makes each phone show the
        // connected call.
        callee.Do("send Main AnswerAnyBodyCall");
        caller.Do("send Main PushSuccess");
        callee.Do("send Main PushSuccess");
        caller.WaitFor("native: BeginPull(");
        callee.WaitFor("native: BeginPull(");
        caller.Do("send Main PullSuccess");
        callee.Do("send Main PullSuccess");
        caller.WaitFor("native: ConnectUpdateUI()");
        callee.WaitFor("native: ConnectUpdateUI()");
    }

    // The call closes on that phone, after that tip.
    private static void Ends(PlayerProcess player, string tip)
    {
        // A null tip skips the tip check, for endings that show none, such as a refusal or a
        // hang-up.
        if (tip != null) player.WaitFor("native: ShowCenterTips(" + tip + ")");
        player.WaitFor("native: DisposeChat()");
        // The panel missing from the dump shows the call screen was closed, not only the native
        // side disposed.
        Assert.DoesNotContain("VideoChatPanel", player.Show());
    }

    [Fact]
    public void CallChecksBothSidesBeforeCalling()
    {
        // An account whose phone is closed, left a plain user, to serve as a callee that isn't an
        // anchor.
        Players.Register(_server, "13900000001").Dispose();
        using (PlayerProcess user = User("13900000002"))
        using (PlayerProcess anchor = User("13900000003", price: 100))
        {
            Account other = Account("13900000001");
            // A call to one's own profile is refused before anything reaches the plug-in.
            CallFromProfile(user, Account("13900000002"));
            user.WaitFor("native: ShowCenterTips(不能呼叫自己)");
            user.Do("back");
            // A callee that isn't an anchor is refused.
            CallFromProfile(user, other);
            user.WaitFor("native: ShowCenterTips(不能和非主播通讯)");
            user.Do("back");
            // The user has 0 money against the anchor's price of 100, so a recharge dialog is
            // offered, and sure opens RechargePanel.
            CallFromProfile(user, Account("13900000003"));
            user.WaitFor("native: ShowTwoBtnTipDialog(充值, 余额不足,前往充值, 充值)");
            user.Do("send Main TwoBtnSure");
            user.WaitScreen("RechargePanel");
            // Made an anchor only now, so the last check is one anchor calling another.
            lock (_server.Sync) other.UserState = (byte)E_USER_STATE.ANCHOR;
            CallFromProfile(anchor, other);
            anchor.WaitFor("native: ShowCenterTips(主播间不能通讯)");
            // None of the refused calls leaves a record on the server.
            lock (_server.Sync) Assert.Empty(_server.CallRecords);
        }
    }

    [Fact]
    public void CallRingsAnswersBeginsAndChargesUntilTheMoneyRunsOut()
    {
        using (PlayerProcess user = User("13900000011", money: 150))
        using (PlayerProcess anchor = User("13900000012", price: 100))
        {
            Account payer = Account("13900000011"), host = Account("13900000012");
            lock (_server.Sync)
            {
                // The call minute is shortened to 2 seconds so the second charge comes quickly.
                _server.CallMinuteMs = 2000;
                // The anchor gets a head picture file on the server, which the caller's phone then
                // stores in its own data folder (checked below).
                host.Head = "head";
                Directory.CreateDirectory(Path.Combine(_server.FilesDir, host.UserId.ToString()));
                File.WriteAllText(Path.Combine(_server.FilesDir, host.UserId.ToString(), "head.jpg"), "jpeg");
            }
            CallFromProfile(user, host);
            string push = user.WaitFor("native: BeginPush(");
            // Each phone pushes to room1_ followed by its own id in room room1 and names the other
            // side. The two flag arguments are swapped between caller (True, False) and callee
            // (False, True).
            Assert.Matches("BeginPush\\(rtmp://127.0.0.1/live/room1_" + payer.UserId + ", room1, " + host.Name + ", True, False\\)", push);
            Assert.Matches("BeginPush\\(rtmp://127.0.0.1/live/room1_" + host.UserId + ", room1, " + payer.Name + ", False, True\\)",
                anchor.WaitFor("native: BeginPush("));
            // The callee rings with the call sound because its marks were left at 0; the busy test
            // mutes it through a mark instead.
            anchor.WaitFor("sound: Sound/call");
            user.WaitFor("native: SetHeadImg(" + user.DataDir + "/UserInfo/" + host.UserId + "/Pic/head.jpg)");
            Assert.Contains("VideoChatPanel", user.Show());
            Assert.Contains("VideoChatPanel", anchor.Show());

            Begin(user, anchor);
            // Each phone pulls the other side's push URL.
            Assert.Contains("native: BeginPull(rtmp://127.0.0.1/live/room1_" + host.UserId + ")", user.Output);
            Assert.Contains("native: BeginPull(rtmp://127.0.0.1/live/room1_" + payer.UserId + ")", anchor.Output);
            // After the first charge, 150 - 100 = 50 is left, which is below 500, so the recharge
            // question is shown and the balance reads 50.
            user.WaitFor("native: ShowTwoBtnTipDialog(充值, 余额小于500虾币,是否充值?, 充值)");
            user.WaitFor("native: SetMyMoney(50)");
            // Both phones show 00:00 elapsed and the 100 taken so far.
            user.WaitFor("native: SetTimeAndMoney(00:00, 100虾米)");
            anchor.WaitFor("native: SetTimeAndMoney(00:00, 100虾米)");

            // 100 at the start, 50 more after the (shortened) first minute, then nothing left
            Ends(user, "您的余额不足,通话结束");
            Ends(anchor, "对方余额不足,通话结束");
            // The question comes once per call, even though the balance stays below 500 after the
            // second charge.
            Assert.Single(Regex.Matches(user.Output, "余额小于500虾币"));
            // The caller never plays a sound; only the callee rings.
            Assert.DoesNotContain("sound:", user.Output);
            lock (_server.Sync)
            {
                // 150 = 100 + 50: the payer ends at 0 and the anchor's income holds the whole
                // amount.
                Assert.Equal(0, payer.Money);
                Assert.Equal(150, host.IncomeMoney);
                // A single money change of 150 covers the whole call, not one entry per charge.
                Assert.Equal(150, Assert.Single(_server.MoneyChanges).money); // the call's line in both bills
                // The room is removed once the call ends.
                Assert.Empty(_server.Rooms);
            }
        }
    }

    [Fact]
    public void BusyOrUnavailableCalleeAndNoAnswerInThirtySeconds()
    {
        // Registered with its phone closed and then made an anchor, so it is an anchor whose phone
        // isn't running.
        Players.Register(_server, "13900000021").Dispose();
        lock (_server.Sync) Account("13900000021").UserState = (byte)E_USER_STATE.ANCHOR;
        using (PlayerProcess user = User("13900000022", money: 500))
        using (PlayerProcess other = User("13900000023", money: 500))
        using (PlayerProcess anchor = User("13900000024", price: 100, marks: MarkUtil.MARK_CLOSE_CALL_MUSIC))
        {
            CallFromProfile(user, Account("13900000021"));
            user.WaitFor("native: ShowCenterTips(对方勿扰中)");
            user.Do("back");
            CallFromProfile(user, Account("13900000024"));
            Rings(user, anchor);
            // A second caller reaching the ringing anchor is told it is busy, while the first call
            // keeps ringing.
            CallFromProfile(other, Account("13900000024"));
            other.WaitFor("native: ShowCenterTips(对方在通话中)");
            // No one answers, so the caller times out after thirty seconds; the wait allows 40.
            user.WaitFor("native: ShowCenterTips(连接超时,请重新建立连接)", 40);
            // The caller's timeout tip was already awaited, so Ends checks no tip on that side.
            Ends(user, null);
            Ends(anchor, "连接超时,请重新建立连接");
            Assert.DoesNotContain("sound:", anchor.Output);
        }
    }

    [Fact]
    public void RefusalAndEachFailureEndTheCallOnBothPhones()
    {
        using (PlayerProcess user = User("13900000031", money: 500))
        using (PlayerProcess anchor = User("13900000032", price: 100))
        {
            CallFromProfile(user, Account("13900000032"));
            Rings(user, anchor);
            // OverCall 2_0 from the ringing callee refuses the call, and neither phone shows an
            // end tip.
            anchor.Do("send Main OverCall 2_0");
            Ends(user, null);
            Ends(anchor, null);
            // Each row holds the plug-in callback sent to the caller, the tip both phones show at
            // the end, and the dialog button to press first when the failure opens a dialog (null
            // when it doesn't).
            string[][] failures =
            {
                new[] { "PullNetError", "网络连接失败,通话结束", null },
                new[] { "PullError x_3", "请求对象视频失败,通话结束", null },
                new[] { "PushCameraFail", "对方或自己没有开启摄像头权限", "TwoBtnNotSure" },
                new[] { "PushMicFail", "对方或自己没有开启麦克风权限", "TwoBtnNotSure" },
                new[] { "PushNetBusy", "网络连接失败,通话结束", "TwoBtnNotSure" },
                new[] { "PushConnectFailed", "网络连接失败,通话结束", "OneBtnSure" },
                new[] { "PushError x_5", "视频通讯上传失败,通话结束", null },
            };
            foreach (string[] failure in failures)
            {
                // The profile stays open under the call screen, so the call button is tapped again
                // directly.
                user.Do("click btnCall");
                Rings(user, anchor);
                user.Do("send Main " + failure[0]);
                if (failure[2] != null)
                {
                    // Waits for the dialog's native Show call before answering it.
                    user.WaitFor("native: Show");
                    user.Do("send Main " + failure[2]);
                }
                Ends(user, failure[1]);
                Ends(anchor, failure[1]);
            }
            // These two dialogs come from the camera and connect failures in the table.
            Assert.Contains("native: ShowTwoBtnTipDialog(错误, 摄像头权限未打开,为了正常通讯请务必开启权限! , 前往设置)", user.Output);
            Assert.Contains("native: ShowOneBtnTipDialog(警告, 多次重连失败,已不适合连线,请退出！, 确定)", user.Output);
            // 8 records are the refused call plus the 7 failures, so a call that rang is recorded
            // even though it was never answered.
            lock (_server.Sync) Assert.Equal(8, _server.CallRecords.Count);
        }
    }

    [Fact]
    public void GiftsHidingFriendRequestAndReportDuringACall()
    {
        using (PlayerProcess user = User("13900000041", money: 130))
        using (PlayerProcess anchor = User("13900000042", price: 100))
        {
            Account payer = Account("13900000041"), host = Account("13900000042");
            CallFromProfile(user, host);
            Rings(user, anchor);
            Begin(user, anchor);
            // 130 - 100 = 30 after the first charge; the recharge question is dismissed.
            user.WaitFor("native: ShowTwoBtnTipDialog(充值, 余额小于500虾币,是否充值?, 充值)");
            user.Do("send Main TwoBtnNotSure");
            user.WaitFor("native: SetMyMoney(30)");
            // A gift of kind 1 costing 10 fits in the phone's 30, and SetGiftMoney confirms it.
            user.Do("send Main GiveGift 1;玫瑰;10");
            user.WaitFor("native: SetGiftMoney(1, 10)");
            // 50 is more than the 20 the phone now shows, so the phone refuses locally with the
            // recharge dialog.
            user.Do("send Main GiveGift 2;巧克力;50");
            user.WaitFor("native: ShowTwoBtnTipDialog(充值, 余额不足,前往充值, 充值)");
            user.Do("send Main TwoBtnNotSure");
            lock (_server.Sync) payer.Money = 0; // spent elsewhere: the server refuses what the phone allows
            // The phone still shows 20 and sends the gift; the server's refusal brings up the same
            // dialog.
            user.Do("send Main GiveGift 1;玫瑰;10");
            user.WaitFor("native: ShowTwoBtnTipDialog(充值, 余额不足,前往充值, 充值)");

            // Hiding oneself is pushed to the partner, whose phone then hides the other side.
            user.Do("send Main ShowOrHideSelf Hide");
            anchor.WaitFor("native: SetHideOther(True)");
            user.Do("send Main ShowOrHideSelf Show");
            anchor.WaitFor("native: SetHideOther(False)");
            user.Do("send Main AddFriend");
            user.WaitFor("native: ShowCenterTips(好友请求已发送)");
            user.Do("send Main ReportUser");
            user.WaitFor("native: ShowCenterTips(举报成功)");
            // The payer hangs up with the same OverCall code that the refusal uses.
            user.Do("send Main OverCall 2_0");
            Ends(user, null);
            Ends(anchor, null);
            lock (_server.Sync)
            {
                // 110 = 100 for the call's first charge + 10 for the one gift the server accepted.
                Assert.Equal(110, host.IncomeMoney);
                // Gift counts by kind, six fields separated by semicolons: one gift of the first
                // kind.
                Assert.Equal("1;0;0;0;0;0", host.GiftInfo);
                Assert.Contains("CTL_RequestAddFriendMsg", _server.Received);
            }

            // the anchor's gift counts, named by the gift table
            user.Do("back");
            Players.OpenProfile(user, host.UserId);
            string screen = user.Show();
            // txt1 holds the first kind's count and txt6 the sixth's.
            Assert.Contains("txt1 \"玫瑰x1\"", screen);
            Assert.Contains("txt6 \"城堡x0\"", screen);
        }
    }

    [Fact]
    public void CallHistoryPagesTheCallsAndCallsBack()
    {
        using (PlayerProcess user = User("13900000051", money: 500))
        using (PlayerProcess anchor = User("13900000052", price: 100))
        {
            Account host = Account("13900000052");
            CallFromProfile(user, host);
            Rings(user, anchor);
            Begin(user, anchor);
            // The first call connects before it is hung up, so it is the only record without the
            // not-connected text.
            user.Do("send Main OverCall 2_0");
            Ends(user, null);
            // 15 more calls, each hung up by the caller while ringing, so they count as not
            // connected.
            for (int i = 0; i < 15; i++)
            {
                user.Do("click btnCall");
                Rings(user, anchor);
                user.Do("send Main OverCall 2_0");
                // Only the caller's side is awaited before calling again.
                user.WaitFor("native: DisposeChat()");
            }
            user.Do("back");
            user.Do("click btnMsg");
            user.WaitScreen("MessagePanel");
            user.Do("click togVideo");
            string name = "txtName \"" + host.Name + "\"";
            // The first page holds 15 rows, all of them not connected, so the 15 later calls come
            // first and the answered one is left for the next page.
            string screen = Players.WaitRows(user, name, 15);
            Assert.Equal(15, Regex.Matches(screen, name).Count);
            Assert.Equal(15, Regex.Matches(screen, "txtNoCall \"未通话\"").Count);
            user.Do("wait 1"); // the list settles
            // Dragging far down loads the next page and adds the 16th row, the answered call,
            // which has no not-connected text.
            user.Do("drag MyScrollView 2000");
            screen = Players.WaitRows(user, name, 16);
            Assert.Equal(16, Regex.Matches(screen, name).Count);
            Assert.Equal(15, Regex.Matches(screen, "txtNoCall \"未通话\"").Count);

            // A row's user button opens that user's profile, from which the anchor is called
            // again.
            user.Do("click btnUserInfo");
            user.WaitScreen("UserInfoPanel");
            user.Do("back");
            user.Do("click btnCall");
            Rings(user, anchor);
        }
    }
}
