// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: recharge orders (Alipay through the plug-in, WeChat through the payment page on HttpPort,
// iOS), settled by the billing stand-in; the money-change records of the bills; bank card and
// withdrawal requests; server tips. Money is in hundredths of a yuan; orders are in yuan.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace ServerStandIn
{
    public partial class GameServer
    {
        public readonly Billing Billing = new Billing();
        public readonly Dictionary<string, RechargeOrder> Orders = new Dictionary<string, RechargeOrder>(); // order id -> recharge order
        public readonly List<MoneyChangeInfo> MoneyChanges = new List<MoneyChangeInfo>();                    // every money change, oldest first
        public readonly Dictionary<int, CTL_BankInfoMsg> BankCards = new Dictionary<int, CTL_BankInfoMsg>(); // user id -> bound card
        public readonly List<CashApplyInfo> CashApplies = new List<CashApplyInfo>();                         // withdrawal requests, oldest first

        partial void RegisterMoney()
        {
            On<CTL_RechargeMsg>(Recharge);
            On<CTL_RechargeOverMsg>(RechargeOver);
            On<CTL_RequestBankInfoMsg>(RequestBankInfo);
            On<CTL_BankInfoMsg>(BankInfo);
            On<CTL_RequestGetCashMsg>(RequestGetCash);
        }

        public string PayUrl { get { return "http://" + Host + ":" + HttpPort + "/pay"; } }

        /// <summary>
        /// Records a money change for the bills (CTL_GetVideoChatIDMsg 1: the consumer's, 2: the beneficiary's) and, one
        /// user paying another or the platform, for the ranking boards (GameServer.Ranking.cs). moneyType as
        /// BillMgr.GetMoneyType names it; consumer 0 = paid from outside (a recharge), beneficiary 0 = the platform.
        /// gm_money (the platform's share of an income) stays 0: the beneficiary gets it all.
        /// </summary>
        public void AddMoneyChange(int consumerId, int beneficiaryId, int money, int moneyType)
        {
            MoneyChangeInfo info = new MoneyChangeInfo();
            info.orderID = "M" + (MoneyChanges.Count + 1);
            info.consumerID = consumerId;
            info.beneficiaryID = beneficiaryId;
            info.money = money;
            info.moneyType = moneyType;
            info.createTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            MoneyChanges.Add(info);
        }

        /// <summary>LTC_ShowTipsMsg type 1: a center tip with the text.</summary>
        public void ShowTip(Session session, string text)
        {
            LTC_ShowTipsMsg tip = new LTC_ShowTipsMsg();
            tip.content = text;
            tip.type = 1;
            session.Send(tip);
        }

        /// <summary>A new order of the session's user, or null (and a tip) when the amount is not one.</summary>
        private RechargeOrder NewOrder(Session session, int money)
        {
            if (session.UserId == 0)
            {
                return null;
            }
            if (money <= 0)
            {
                ShowTip(session, "充值金额错误");
                return null;
            }
            RechargeOrder order = new RechargeOrder();
            order.Id = "R" + (Orders.Count + 1);
            order.UserId = session.UserId;
            order.Money = money;
            Orders[order.Id] = order;
            return order;
        }

        // type 1 an Alipay order for the plug-in; else a WeChat order, its fields posted to the payment page
        private void Recharge(Session session, CTL_RechargeMsg msg)
        {
            RechargeOrder order = NewOrder(session, msg.money);
            if (order == null)
            {
                return;
            }
            if (msg.type == 1)
            {
                LTC_AliRechargeOrderMsg ali = new LTC_AliRechargeOrderMsg();
                ali.orderStr = "app_id=standin&method=alipay.trade.app.pay&out_trade_no=" + order.Id + "&total_amount=" + order.Money + ".00";
                ali.orderID = order.Id;
                session.Send(ali);
                return;
            }
            LTC_WeiXinRechargeOrderMsg weiXin = new LTC_WeiXinRechargeOrderMsg();
            weiXin.orderStr = PayUrl + "?appid=standin&out_trade_no=" + order.Id + "&total_fee=" + order.Money * 100;
            weiXin.orderID = order.Id;
            session.Send(weiXin);
        }

        // whatever status the client reports, billing says whether the order was paid
        private void RechargeOver(Session session, CTL_RechargeOverMsg msg)
        {
            RechargeOrder order;
            if (Orders.TryGetValue(msg.orderStr, out order) && order.UserId == session.UserId)
            {
                Settle(order);
            }
        }

        // paid (once, also an iOS purchase), credited, recorded and the balance pushed; the result either
        // way (1 = success for the client)
        private void Settle(RechargeOrder order)
        {
            if (order == null)
            {
                return;
            }
            Account account = AccountsById[order.UserId];
            if (!order.Paid && Billing.IsPaid(order))
            {
                order.Paid = true;
                account.Money += order.Money * 100;
                AddMoneyChange(0, account.UserId, order.Money * 100, 4);
                PushInfo(account, E_USER_INFO_TYPE.MONEY);
            }
            LTC_AliRechargeResultMsg result = new LTC_AliRechargeResultMsg();
            result.result = (byte)(order.Paid ? 1 : 0);
            SendTo(account.UserId, result);
        }

        // on HttpPort: POST /pay with an open order's fields -> a page whose form links to /pay/ID (anything else
        // gets no page: "签名错误"); GET /pay/ID is the user paying there
        private void PayPage(HttpListenerContext context, string path)
        {
            RechargeOrder order;
            string page = "FAIL";
            lock (Sync)
            {
                if (context.Request.HttpMethod == "POST")
                {
                    NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                    if (Orders.TryGetValue(form["out_trade_no"] ?? string.Empty, out order) && !order.Paid && form["total_fee"] == (order.Money * 100).ToString())
                    {
                        page = "<html><body><form action=\"" + PayUrl + "/" + order.Id + "\" method=\"get\"><input type=\"submit\" value=\"支付 " + order.Money + ".00元\"/></form></body></html>";
                    }
                }
                else if (Orders.TryGetValue(path.Substring(path.LastIndexOf('/') + 1), out order))
                {
                    Settle(order);
                    page = "<html><body>" + (order.Paid ? "支付成功" : "未支付") + "</body></html>";
                }
            }
            Reply(context, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(page));
        }

        // the ids of the user's money changes, newest first: getType 1 what it spent, 2 what it got
        private void SendMoneyChangeIDs(Session session, byte getType)
        {
            LTC_GetVideoChatIDMsg reply = new LTC_GetVideoChatIDMsg();
            reply.getType = getType;
            for (int i = MoneyChanges.Count - 1; i >= 0 && session.UserId != 0; i--)
            {
                if ((getType == 1 ? MoneyChanges[i].consumerID : MoneyChanges[i].beneficiaryID) == session.UserId)
                {
                    reply.idList.Add(MoneyChanges[i].orderID);
                }
            }
            session.Send(reply);
        }

        // the asked money changes of the user, in the asked order
        private void SendMoneyChanges(Session session, CTL_GetVideoChatListMsg msg)
        {
            LTC_GetVideoChatListMsg reply = new LTC_GetVideoChatListMsg();
            reply.getType = msg.getType;
            foreach (string id in msg.idList)
            {
                MoneyChangeInfo info = MoneyChanges.Find(c => c.orderID == id);
                if (info != null && session.UserId != 0 && (info.consumerID == session.UserId || info.beneficiaryID == session.UserId))
                {
                    reply.chatList.Add(info);
                }
            }
            session.Send(reply);
        }

        // the bound card, "" when none
        private void RequestBankInfo(Session session, CTL_RequestBankInfoMsg msg)
        {
            CTL_BankInfoMsg card;
            LTC_BankInfoMsg reply = new LTC_BankInfoMsg();
            if (BankCards.TryGetValue(session.UserId, out card))
            {
                reply.bankCardID = card.bankCardID;
                reply.userName = card.userName;
                reply.idCard = card.idCard;
            }
            session.Send(reply);
        }

        // the card is kept; a bound card changes only once the income is withdrawn
        private void BankInfo(Session session, CTL_BankInfoMsg msg)
        {
            Account account = AccountOf(session);
            if (account == null || msg.bankCardID.Length < 6)
            {
                return;
            }
            if (account.IncomeMoney > 0 && BankCards.ContainsKey(account.UserId))
            {
                ShowTip(session, "为了安全,余额为0才能改卡");
                return;
            }
            BankCards[account.UserId] = msg;
        }

        // the whole income to the bound card, for a real-name user with at least 100 yuan; the income left is pushed
        private void RequestGetCash(Session session, CTL_RequestGetCashMsg msg)
        {
            Account account = AccountOf(session);
            CTL_BankInfoMsg card;
            if (account == null || !BankCards.TryGetValue(account.UserId, out card))
            {
                return;
            }
            if (account.Identification != 3 || account.IncomeMoney < 10000)
            {
                ShowTip(session, account.Identification != 3 ? "请先进行实名认证.若已申请,请耐心等待结果" : "余额小于100,不能提现");
                return;
            }
            CashApplyInfo apply = new CashApplyInfo();
            apply.uID = CashApplies.Count + 1;
            apply.userID = account.UserId;
            apply.getCash = account.IncomeMoney;
            apply.bankCardID = card.bankCardID;
            apply.userName = card.userName;
            apply.getTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            CashApplies.Add(apply);
            Print("   withdrawal of " + apply.getCash + " by " + account.UserId + " to " + card.bankCardID + ", " + card.userName);
            account.IncomeMoney = 0;
            PushInfo(account, E_USER_INFO_TYPE.INCOME_MONEY);
        }
    }

    /// <summary>One recharge: Money in yuan; Paid once billing said so and the money was credited.</summary>
    public class RechargeOrder
    {
        public string Id;
        public int UserId;
        public int Money;
        public bool Paid;
    }

    /// <summary>The billing service's stand-in: asked about an order, it answers unpaid; only test code sets Paid.</summary>
    public class Billing
    {
        public bool Paid;

        public bool IsPaid(RechargeOrder order)
        {
            return Paid;
        }
    }
}
