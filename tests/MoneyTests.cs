using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ServerStandIn;
using Xunit;

// Recharge (the plug-in's payment played
// by its callbacks, the browser by the test), bill, bank card, withdrawal and server tips, against the server stand-in.
// Billing answers unpaid; the paid path is test code setting Billing.Paid.
public class MoneyTests : ServerTests
{
    /// <summary>
    /// Taken under Sync like the tests' other direct changes to server state.
    /// </summary>
    private void Paid()
    {
        lock (_server.Sync) _server.Billing.Paid = true;
    }

    // A registered phone on its Me page.
    private PlayerProcess Me(string phone)
    {
        PlayerProcess player = Players.Register(_server, phone);
        player.Do("click btnSelfCenter");
        player.WaitScreen("UserPanel");
        return player;
    }

    // A phone logged in again after test code gave the account money, or made it an anchor with that real-name state and income.
    private PlayerProcess User(string phone, int money = 0, byte identification = 0, int income = 0)
    {
        // The first process registers the account, and its values are set only afterwards, so a
        // restart is needed before the client sees them.
        PlayerProcess first = Players.Register(_server, phone);
        lock (_server.Sync)
        {
            Account account = _server.AccountsByPhone[phone];
            account.Money = money;
            account.Identification = identification;
            account.IncomeMoney = income;
            // Only a positive income makes the account an anchor, so User with income 0 keeps the
            // state the account got at registration.
            if (income > 0) account.UserState = (byte)E_USER_STATE.ANCHOR;
        }
        PlayerProcess player = Players.Restart(first);
        // The anchor page is opened only for anchors, the accounts the withdrawal tests start
        // from.
        if (income > 0)
        {
            player.Do("click btnSelfCenter");
            player.Do("click btnBoZhu");
            player.WaitScreen("AnchorPanel");
        }
        return player;
    }

    [Fact]
    public void AlipayRechargeIsCreditedOnceAndOnlyWhenBillingSaysPaid()
    {
        using (PlayerProcess player = Me("13900000101"))
        {
            player.Do("click UserPanel/btnAdd");
            Assert.Contains("txtMoney \"0\"", player.WaitScreen("RechargePanel"));
            player.Do("click btn50");
            player.Do("click btnRecharge");
            // The plug-in's Recharge call carries the order string and its number. 50 is sent as
            // 50.00, and the first order in this test is R1.
            player.WaitFor("native: Recharge(app_id=standin&method=alipay.trade.app.pay&out_trade_no=R1&total_amount=50.00, R1)");
            Assert.DoesNotContain("RechargePanel", player.Show());
            // A failure callback for R1 makes the client show the failure tip and close the native
            // panel.
            player.Do("send Main RechargeFail 6001|R1");
            player.WaitFor("native: ShowCenterTips(充值失败)");
            player.WaitFor("native: ShowRechargePanel(False)");
            // the client's "9000" is not taken for payment
            string success = "send Main RechargeSuccess {\"alipay_trade_app_pay_response\":{\"out_trade_no\":\"R1\"}}";
            player.Do(success);
            // Before Paid, the server answers the success callback with failure all the same.
            player.WaitFor("native: ShowCenterTips(充值失败)");
            Paid();
            player.Do(success);
            player.WaitFor("native: ShowCenterTips(充值成功)");
            // 50 yuan is credited as 5000 units, 100 per yuan, just as 100 gives 10000 and 68
            // gives 6800 in the later tests.
            player.WaitScreen("txtMoney \"5000虾米\"");
            // A third identical callback after payment still shows success, but money stays at
            // 5000: the order is credited once.
            player.Do(success);
            player.WaitFor("native: ShowCenterTips(充值成功)");
            Assert.Equal(5000, Account("13900000101").Money);
        }
    }

    [Fact]
    public async Task WeChatOrderOpensThePaymentPageWhereTheUserPays()
    {
        using (PlayerProcess player = Me("13900000111"))
        using (HttpClient browser = new HttpClient())
        {
            player.Do("click UserPanel/btnAdd");
            Assert.Contains("togZhiFuBao isOn=True\n  togWeiXin isOn=False", player.WaitScreen("RechargePanel")); // Alipay at first
            player.Do("click togWeiXin");
            Assert.Contains("togZhiFuBao isOn=False\n  togWeiXin isOn=True", player.Show());
            player.Do("click btn100");
            player.Do("click btnRecharge");
            // Substring(9) drops the nine characters of "OpenURL: ", leaving just the address.
            string url = player.WaitFor("OpenURL: ").Substring(9);
            Assert.Equal(_server.PayUrl + "/R1", url);
            Assert.DoesNotContain("RechargePanel", player.Show());
            // Before Paid, the page reports the order unpaid and the client gets the failure tip.
            Assert.Contains("未支付", await browser.GetStringAsync(url));
            player.WaitFor("native: ShowCenterTips(充值失败)");
            Paid();
            // After Paid, the same page reports success and the client is credited 100 yuan as
            // 10000.
            Assert.Contains("支付成功", await browser.GetStringAsync(url));
            player.WaitFor("native: ShowCenterTips(充值成功)");
            player.WaitScreen("txtMoney \"10000虾米\"");
            // fields of no open order get no page, which the client tells as "签名错误,请重试"
            FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "out_trade_no", "R1" }, { "total_fee", "10000" } });
            // R1 is paid by now. The absence of HTML in the answer is how the test tells that no
            // page was served.
            Assert.DoesNotContain("html", await (await browser.PostAsync(_server.PayUrl, form)).Content.ReadAsStringAsync());
        }
    }

    [Fact]
    public void ServerTipsShowTheirTextOrOpenTheNativeRechargePanel()
    {
        // The recipient only needs to exist, so its process is closed at once.
        Players.Register(_server, "13900000121").Dispose();
        using (PlayerProcess player = User("13900000122", money: 10))
        {
            // spent meanwhile (test code): the phone still shows 10, the server refuses the chat and prompts
            lock (_server.Sync) Account("13900000122").Money = 0;
            Players.OpenProfile(player, Account("13900000121").UserId);
            player.Do("click UserInfoPanel/btnMsg");
            player.Do("type inputContent 你好");
            player.Do("click btnSend");
            // The first send asks the user to confirm the per-message price.
            player.WaitFor("native: ShowTwoBtnTipDialog(提示, 每发送一条消息将花费0.1元, 发送)");
            player.Do("send Main TwoBtnSure");
            // After confirming, the server refuses for lack of money and its tip offers a
            // recharge; confirming that tip opens the native panel.
            player.WaitFor("native: ShowTwoBtnTipDialog(充值, 余额不足,前往充值, 充值)");
            player.Do("send Main TwoBtnSure");
            player.WaitFor("native: ShowRechargePanel(True)");
            // An amount of 0 after the semicolon is refused with a tip, while 30 starts order R1
            // for 30.00.
            player.Do("send Main RechargeMoney 1;0");
            player.WaitFor("native: ShowCenterTips(充值金额错误)");
            player.Do("send Main RechargeMoney 1;30");
            player.WaitFor("native: Recharge(app_id=standin&method=alipay.trade.app.pay&out_trade_no=R1&total_amount=30.00, R1)");
        }
    }

    [Fact]
    public void IosPaymentSetsTheAmountsAndIsCreditedOnlyWhenPaid()
    {
        using (PlayerProcess player = Me("13900000131"))
        {
            player.Do("click UserPanel/btnAdd");
            string screen = player.WaitScreen("RechargePanel");
            // The screen must show the amount texts from the first to the sixth and still contain
            // the WeChat toggle and the tips text.
            Assert.Contains("txtMoney1 \"10元\"", screen);
            Assert.Contains("txtMoney6 \"1000元\"", screen);
            Assert.Contains("togWeiXin", screen);
            Assert.Contains("txtTips", screen);
            // Before Paid the 68 is refused; after Paid the same command credits 6800.
            player.Do("send Main IOS_Recharge 68");
            player.WaitFor("native: ShowCenterTips(充值失败)");
            Paid();
            player.Do("send Main IOS_Recharge 68");
            player.WaitFor("native: ShowCenterTips(充值成功)");
            player.WaitScreen("txtMoney \"6800\"");
        }
    }

    [Fact]
    public void BillListsSpendingAndIncomeFifteenAtATime()
    {
        Players.Register(_server, "13900000141").Dispose();
        // 160 is exactly 16 chats at 10 units each, the amount every spending row shows.
        using (PlayerProcess player = User("13900000142", money: 160))
        {
            Players.OpenProfile(player, Account("13900000141").UserId);
            player.Do("click UserInfoPanel/btnMsg");
            // Sixteen sends give one more spending row than a page holds. The test confirms the
            // price only after the first send.
            for (int i = 0; i < 16; i++)
            {
                player.Do("type inputContent " + i);
                player.Do("click btnSend");
                if (i == 0)
                {
                    player.WaitFor("native: ShowTwoBtnTipDialog(提示, 每发送一条消息将花费0.1元, 发送)");
                    player.Do("send Main TwoBtnSure");
                }
            }
            // Waits until the server has recorded all 16 charges, so the bill holds 16 spending
            // rows before the recharge is added.
            Players.WaitUntil(() => { lock (_server.Sync) return _server.MoneyChanges.Count == 16; }, "16 chats charged");
            Paid();
            // 10 yuan gives the 1000-unit income row.
            player.Do("send Main IOS_Recharge 10");
            player.WaitFor("native: ShowCenterTips(充值成功)");
            player.Do("back");
            player.Do("back");
            player.Do("back");
            player.Do("click btnSelfCenter");
            player.Do("click btnZhangDan");
            string row = "txtMoney \"10虾米\"\n  txtTime \"聊天信息    20", recharge = "txtMoney \"1000虾米\"\n  txtTime \"充值    20";
            // Only 15 of the 16 spending rows come on the first page.
            Players.WaitRows(player, row, 15);
            player.Do("click togShouRu");
            // The income tab shows the single recharge row and no chat rows.
            Assert.DoesNotContain("聊天信息", Players.WaitRows(player, recharge, 1));
            player.Do("send Main IOS_Recharge 20");
            player.WaitFor("native: ShowCenterTips(充值成功)");
            player.Do("wait 1"); // the list settles
            player.Do("drag MyScrollView -300"); // pulled down, the list is asked for again
            // After the pull, the new 2000 row appears and the 1000 row is still listed.
            Assert.Contains(recharge, Players.WaitRows(player, "txtMoney \"2000虾米\"", 1));

            player.Do("click togZhiChu");
            player.WaitScreen(row);
            player.Do("click togShouRu"); // while the spending rows still come, one a frame
            // The income list does not pick up spending rows still arriving for the tab just left.
            Assert.DoesNotContain("聊天信息", Players.WaitRows(player, "txtMoney \"2000虾米\"", 1));
            player.Do("click togZhiChu");
            // Back on spending there are exactly 15 rows: the interrupted load left no duplicates.
            Assert.Equal(15, Regex.Matches(Players.WaitRows(player, row, 15), row).Count);
            player.Do("wait 1");
            player.Do("drag MyScrollView 2000"); // pulled up, the next page
            // Pulling up loads the 16th row.
            Assert.Equal(16, Regex.Matches(Players.WaitRows(player, row, 16), row).Count);
        }
    }

    [Fact]
    public void WithdrawalNeedsTheRealNamePassedAndHundredYuan()
    {
        // Income 9999 is 99.99 yuan, just under the 100-yuan limit.
        using (PlayerProcess player = User("13900000151", identification: 1, income: 9999))
        {
            player.Do("click AnchorPanel/btnGet");
            // With identification 1, withdrawal stops at the real-name tip.
            player.WaitFor("native: ShowOneBtnTipDialog(提示, 请先进行实名认证.若已申请,请耐心等待结果, 确定)");
            player.Do("send Main OneBtnSure");
            _server.Command("approve " + Account("13900000151").UserId);
            Players.WaitUntil(() => { player.Do("click btnShiMin"); player.Do("wait 0.1"); return player.Output.Contains("(已审核通过,可进行提现)"); }, "passed");
            player.Do("click AnchorPanel/btnGet");
            // Now approved, but 9999 is still below 100 yuan, so withdrawal is refused.
            player.WaitFor("native: ShowOneBtnTipDialog(提示, 余额小于100,不能提现, 确定)");
            // The refusal comes before any bank info request reaches the server.
            Assert.False(StartTests.Received(_server, "CTL_RequestBankInfoMsg"));
        }
    }

    [Fact]
    public void CardIsBoundThenTheWholeIncomeIsWithdrawnOnce()
    {
        const string phone = "13900000161";
        // Identification 3 passes the real-name check here, and income 12345 is 123.45 yuan.
        using (PlayerProcess player = User(phone, identification: 3, income: 12345))
        {
            // With no card on file, the button shows a wait panel and then the bank card form.
            player.Do("click AnchorPanel/btnGet");
            player.WaitFor("native: ShowWaitPanel(请稍等)");
            player.WaitScreen("ChangeBankCard");
            // An empty form gets the generic tip. A 5-digit card number with the other fields
            // filled gets the too-short tip.
            Players.Tip(player, "btnOver", "请填写正确信息");
            player.Do("type inputCardNum 62220");
            player.Do("type inputName 张三");
            player.Do("type inputUserNum 110105199001011234");
            Players.Tip(player, "btnOver", "银行卡号位数过少,请正确填写");
            player.Do("type inputCardNum 6222021234567890");
            player.Do("click btnOver");
            player.WaitFor("native: ShowTwoBtnTipDialog(提示, 确定保存?, 确定)");
            player.Do("send Main TwoBtnSure");
            player.WaitFor("native: ShowCenterTips(已提交)");
            Assert.DoesNotContain("ChangeBankCard", player.Show());
            Players.WaitUntil(() => { lock (_server.Sync) return _server.BankCards.ContainsKey(Account(phone).UserId); }, "card saved");

            player.Do("click AnchorPanel/btnGet");
            string screen = player.WaitScreen("GetMoneyPanel");
            // Balance and amount to withdraw are both 12345 shown as 123.45, and the card is shown
            // by its last four digits.
            Assert.Contains("txtMoney \"123.45元\"\n  txtBankName \"中国工商银行\"\n  txtCardNum \"尾号7890\"\n  txtGetMoney \"123.45元\"", screen);
            // Changing the card is refused while the balance is not zero.
            Players.Tip(player, "btnChange", "为了安全,余额为0才能改卡");
            player.Do("click GetMoneyPanel/btnGet");
            player.WaitFor("native: ShowTwoBtnTipDialog(提示, 确定提现？, 确定)");
            player.Do("send Main TwoBtnSure");
            // Withdrawing takes the whole income, leaving 0.00.
            player.WaitScreen("txtMoney \"0.00\"");
            Assert.DoesNotContain("GetMoneyPanel", player.Show());
            // the plug-in's button answered twice: nothing is left, no second request
            player.Do("send Main TwoBtnSure");
            player.WaitFor("native: ShowCenterTips(余额为0元)");
            lock (_server.Sync)
            {
                // The single application holds the raw 12345, the full card number and the name
                // typed in the form.
                Assert.Equal("12345 6222021234567890 张三", _server.CashApplies[0].getCash + " " + _server.CashApplies[0].bankCardID + " " + _server.CashApplies[0].userName);
                Assert.Single(_server.CashApplies);
                Assert.Equal(0, Account(phone).IncomeMoney);
            }
        }
    }
}
