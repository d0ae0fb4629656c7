/*
 * Plays private chats, offline messages and system notices on phone processes against the test
 * server. Helpers register accounts, give them money by editing server state under _server.Sync
 * and restarting, open a chat from a profile, and send with the price confirmation. Screens are
 * checked through Show dumps, where the Right and Left patterns tell one's own bubbles from the
 * partner's by their layout. Server state (Received, Money, OfflineChats) is read under the same
 * lock to confirm what the phones did.
 */
using System;
using System.Linq;
using ServerStandIn;
using Xunit;

// Private chat, offline messages and system notices, played by two phones against the server stand-in.
public class ChatTests : ServerTests
{
    /// <summary>
    /// The user id the server gave this phone at registration.
    /// </summary>
    private int Id(string phone)
    {
        lock (_server.Sync) return _server.AccountsByPhone[phone].UserId;
    }

    // A bubble of one's own (text left of the head) or of the partner (head left of the text).
    private static string Right(string text) => "txtContent \"" + text + "\"\n  imgKuang";

    /// <summary>
    /// Both patterns span several dump lines, so they match only a whole bubble and not the text
    /// alone.
    /// </summary>
    private static string Left(string text) => "imgHead [image]\n  imgTxtBk [image]\n  txtContent \"" + text + "\"";

    // Registers, then the test gives the account money and the phone logs in again to learn its balance.
    private PlayerProcess WithMoney(string phone, int money)
    {
        PlayerProcess player = Players.Register(_server, phone);
        lock (_server.Sync) _server.AccountsByPhone[phone].Money = money;
        // Restart logs the phone in again so it sees the money set on the server.
        return Players.Restart(player);
    }

    private static void OpenChat(PlayerProcess player, int userId)
    {
        Players.OpenProfile(player, userId);
        // The button is named with its panel to pick the profile's message button.
        player.Do("click UserInfoPanel/btnMsg");
    }

    private static int Sounds(PlayerProcess player)
    {
        player.Show();
        // n occurrences of the sound split the output into n + 1 pieces.
        return player.Output.Split("sound: Sound/msg").Length - 1;
    }

    // Sends after the price warning (asked once a panel).
    private static void Send(PlayerProcess player, string text, bool warned = true)
    {
        player.Do("type inputContent " + text);
        player.Do("click btnSend");
        // warned is false for a panel's first send, which first asks the user to confirm the price
        // of each message.
        if (!warned)
        {
            player.WaitFor("native: ShowTwoBtnTipDialog(提示, 每发送一条消息将花费0.1元, 发送)");
            player.Do("send Main TwoBtnSure");
        }
    }

    [Fact]
    public void ChatOpensFromAProfileButNotWithOneself()
    {
        Players.Register(_server, "13900000001").Dispose();
        using (PlayerProcess player = Players.Register(_server, "13900000002"))
        {
            OpenChat(player, Id("13900000002"));
            // Chatting with oneself is refused.
            player.WaitFor("native: ShowCenterTips(不能私聊自己)");
            player.Do("back");
            OpenChat(player, Id("13900000001"));
            // A new account's default name ends with its id.
            Assert.Contains("txtName \"用户" + Id("13900000001"), player.WaitScreen("SendMsgPanel"));
        }
    }

    [Fact]
    public void SendingWarnsOfThePriceChargesAndNeedsMoney()
    {
        Players.Register(_server, "13900000011").Dispose();
        using (PlayerProcess player = WithMoney("13900000012", 15))
        {
            OpenChat(player, Id("13900000011"));
            player.WaitScreen("SendMsgPanel");
            // An empty send is refused with a tip before any price question.
            player.Do("click btnSend");
            player.WaitFor("native: ShowCenterTips(请输入内容)");
            Send(player, "你好", false);
            Assert.Contains(Right("你好"), player.WaitScreen("你好"));
            // the server charges 10 and pushes the balance: the next message is refused by the client
            Players.WaitUntil(() => { lock (_server.Sync) return _server.AccountsByPhone["13900000012"].Money == 5; }, "charged");
            player.Show();
            // This is the second send on the panel, so there is no price question, and the client
            // refuses for lack of money.
            Send(player, "在吗");
            player.WaitFor("native: ShowTwoBtnTipDialog(充值, 余额不足,前往充值, 充值)");
            // Only the first message reached the server.
            lock (_server.Sync) Assert.Single(_server.Received, "CTL_ChatMsgMsg");
            // the chat opened again shows its history
            player.Do("back");
            player.Do("click UserInfoPanel/btnMsg");
            // Reopened from the profile, the chat still shows the sent message.
            Assert.Contains(Right("你好"), player.WaitScreen("你好"));
        }
    }

    [Fact]
    public void ReceivedChatShowsInTheOpenChatElseAsUnreadWithSound()
    {
        using (PlayerProcess b = Players.Register(_server, "13900000021"))
        using (PlayerProcess a = WithMoney("13900000022", 100))
        {
            OpenChat(a, Id("13900000021"));
            Send(a, "在吗", false);
            // b is on its main screen, so the message plays a sound and leaves a red dot.
            b.WaitFor("sound: Sound/msg");
            Assert.Contains("imgMsgTip [image]", b.Show());
            b.Do("click btnMsg");
            string screen = b.WaitScreen("<私密消息>");
            Assert.Contains("imgNewTip [image]", screen);
            Assert.Contains("imgTip [image]", screen);
            // Opening the conversation shows the earlier message, and a later one arrives in the
            // open chat.
            b.Do("click MsgItem(Clone)");
            Send(a, "你好");
            screen = b.WaitScreen("你好");
            Assert.Contains(Left("在吗"), screen);
            Assert.Contains(Left("你好"), screen);
            Assert.DoesNotContain("Tip [image]", screen); // opened: the red dots are gone
            // The sound count so far, to compare after muting.
            int sounds = Sounds(b);
            // muted in the settings: unread, without the sound
            b.Do("back");
            b.Do("click btnSelfCenter");
            b.Do("click btnSetting");
            // togMsg turns message sounds off; the dump shows it off before the next send.
            b.Do("click SetPanel/togMsg");
            b.WaitScreen("togMsg isOn=False");
            Send(a, "静音");
            b.Do("back");
            b.Do("click btnMsg");
            b.WaitScreen("imgTip [image]");
            // The count is unchanged: the muted message arrived unread but silent.
            Assert.Equal(sounds, Sounds(b));
        }
    }

    [Fact]
    public void OfflineChatsArriveAtLoginInSendingOrderAndClearWhenOpened()
    {
        PlayerProcess b = Players.Register(_server, "13900000031");
        // b quits so the messages stay offline; its process object is kept for its data folder.
        b.Do("quit");
        b.WaitExit();
        string[] texts = { "一", "二", "三", "四" };
        using (PlayerProcess a = WithMoney("13900000032", 100))
        {
            OpenChat(a, Id("13900000031"));
            Send(a, texts[0], false);
            foreach (string text in texts.Skip(1))
            {
                a.Do("wait 0.05"); // a user's messages are sent at least a frame apart
                Send(a, text);
            }
            a.WaitScreen(Right("四"));
        }
        // A new process on b's data folder logs in again as b and receives the four offline
        // messages.
        using (PlayerProcess again = new PlayerProcess(b.DataDir))
        {
            again.WaitFor("sound: Sound/msg");
            again.Do("click btnMsg");
            again.Do("click MsgItem(Clone)");
            string screen = again.WaitScreen("SendMsgPanel");
            int[] at = texts.Select(t => screen.IndexOf(Left(t))).ToArray();
            // The positions must ascend. Since the first is found (>= 0) and each later one is at
            // least as far, all four are on screen in sending order.
            Assert.True(at[0] >= 0 && at.SequenceEqual(at.OrderBy(i => i)), screen);
            Assert.DoesNotContain("Tip [image]", screen);
            // Offline chats are removed from the server once delivered.
            lock (_server.Sync) Assert.Empty(_server.AccountsByPhone["13900000031"].OfflineChats);
        }
        // Disposes the first process, which has already exited.
        b.Dispose();
    }

    [Fact]
    public void SystemNoticesAreListedAndDeleted()
    {
        using (PlayerProcess player = Players.Register(_server, "13900000041"))
        {
            player.Do("click btnMsg");
            player.Do("click NoticeMsgItem");
            // With no notices, opening the list is refused with a tip.
            player.WaitFor("native: ShowCenterTips(暂无消息)");
            // The notice command reports how many users it reached: here, the one registered
            // account.
            Assert.Equal("notice sent to 1 user(s)", _server.Command("notice 通知一"));
            _server.Command("notice 通知二");
            // The latest notice's text shows on the message screen before the list is opened.
            player.WaitScreen("txtContent \"通知二\"");
            player.Do("click NoticeMsgItem");
            player.Do("wait 0.5"); // the list is built an item a frame
            // Both notices appear inside SystemMsgPanel, in sending order.
            Assert.Matches("SystemMsgPanel(.|\n)*通知一(.|\n)*通知二", player.Show());
            player.Do("click SystemMsgPanel/btnEdit");
            player.Do("click btnDel");
            player.Do("wait 0.5");
            string screen = player.Show();
            // Only the dump from SystemMsgPanel on is checked, since the notice text also shows on
            // the screen beneath it.
            screen = screen.Substring(screen.IndexOf("SystemMsgPanel"));
            Assert.DoesNotContain("通知一", screen);
            // After the delete, the panel stays in edit mode: the edit button reads done and the
            // delete button remains.
            Assert.Contains("txtEdit \"完成\"", screen);
            Assert.Contains("btnDel", screen);
        }
    }

    [Fact]
    public void ConversationIsDeletedInEditMode()
    {
        Players.Register(_server, "13900000051").Dispose();
        using (PlayerProcess player = Players.Register(_server, "13900000052"))
        {
            player.Do("click btnMsg");
            player.Do("click btnEdit");
            // Editing an empty conversation list is refused with a tip.
            player.WaitFor("native: ShowCenterTips(没有消息)");
            player.Do("click btnMain");
            // Opening a chat, even without sending, adds a conversation to the list.
            OpenChat(player, Id("13900000051"));
            player.WaitScreen("SendMsgPanel");
            player.Do("back");
            player.Do("back");
            player.Do("click btnMsg");
            player.WaitScreen("MsgItem(Clone)");
            player.Do("click MessagePanel/btnEdit");
            player.Do("click btnDel");
            // After the delete, the list shows its empty text and edit mode is left.
            string screen = player.WaitScreen("txtNoMsg");
            Assert.DoesNotContain("MsgItem(Clone)", screen);
            Assert.Contains("txtEdit \"编辑\"", screen);
        }
    }
}
