/*
 * Runs the recharge flow between the UI, the payment SDK and the server, and is reached through
 * the BaseManager singleton. RechargeMoney sends the amount and type to the server. The server
 * replies with an order: Alipay orders go straight to SDKManager.Recharge, while WeiXin orders are
 * posted by a coroutine and the returned page's link is opened in the browser. SDK callbacks then
 * report the order number and status back through SendCTL_RechargeOverMsg. The server's final
 * result message shows a tip and closes the panel.
 */
using UnityEngine;
using System.Collections;
using Protocol;
using LitJson;
using System;
using System.Collections.Generic;

public class RechargeMgr : BaseManager<RechargeMgr>
{

    /// <summary>
    /// Shared across instances; RecLTC_IsIosPaymentMsg sets it to false.
    /// </summary>
    public static bool isIosPayment = false;

    //充值 参数一充值类型 参数二钻石数量
    public void RechargeMoney(int type,int money)
    {    
        // The arguments swap order here: money first, then the type narrowed to a byte, so type
        // values above 255 wrap.
        SendCTL_RechargeMsg(money,(byte)type);
    }

    //隐藏充值界面
    public void HideRechargePanel()
    {
        BaseManager<SDKManager>.GetInstance().ShowRechargePanel(false);

    }

    //显示充值界面
    public void ShowRechargePanel()
    {
        BaseManager<SDKManager>.GetInstance().ShowRechargePanel(true);
    }

    //充值成功回调
    public void RechargeSuccess(string resultInfo)
	{
        JsonData data = JsonMapper.ToObject(resultInfo);
        // The order number is read from the path alipay_trade_app_pay_response.out_trade_no, and
        // the fixed status "9000" is reported with it.
        GlobalUtil.Log("得到的订单号为" + data["alipay_trade_app_pay_response"]["out_trade_no"].ToString());
        SendCTL_RechargeOverMsg(data["alipay_trade_app_pay_response"]["out_trade_no"].ToString(), "9000");
    }

    //充值失败回调
    public void RechargeIOSFail(string str)
    {
        // After splitting, element 0 is treated as the result status and element 1 as a JSON
        // string holding the order number.
        string[] mStr = TextUtil.splitStr(str,9);
        JsonData jsonData = JsonMapper.ToObject(mStr[1]);

        if (jsonData != null)
        {
            GlobalUtil.Log("得到的订单号为" + jsonData["alipay_trade_app_pay_response"]["out_trade_no"].ToString());
            GlobalUtil.Log("得到的支付结果为" + mStr[0]);
            SendCTL_RechargeOverMsg(jsonData["alipay_trade_app_pay_response"]["out_trade_no"].ToString(), mStr[0]);
        }
        else
        {
            GlobalUtil.Log("json解析错误");
        }
    }

    public void RechargeFail(string str)
    {
        GlobalUtil.Log(str);
        // Unlike RechargeIOSFail, element 1 is used directly as the order number, with no JSON
        // parsing.
        string[] mStr = TextUtil.splitStr(str,9);
        GlobalUtil.Log("得到的订单号为" + mStr[1]);

        SendCTL_RechargeOverMsg(mStr[1], mStr[0]);

        string resultStatus = mStr[0];
        GlobalUtil.Log("得到的支付结果为" + resultStatus);
    }

    //发送充值信息
    public void SendCTL_RechargeMsg(int money,byte type)
    {
        CTL_RechargeMsg msg = new CTL_RechargeMsg();
        msg.money = money;
        msg.type = type;

        MessageMgr.GetInstance().Send(msg);
    }

    //发送充值结果信息
    public void SendCTL_RechargeOverMsg(string orderStr, string state)
    {
        CTL_RechargeOverMsg msg = new CTL_RechargeOverMsg();
        msg.orderStr = orderStr;
        msg.resultStatus = state;
        MessageMgr.GetInstance().Send(msg);
    }

    public void RecLTC_AliRechargeOrderMsg(LTC_AliRechargeOrderMsg msg)
    {
        SDKManager.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
        // The wait panel is closed first, then the server's order string and id are handed to the
        // SDK to start payment.
        SDKManager.GetInstance().Recharge(msg.orderStr,msg.orderID);
        //隐藏掉旧的充值界面（微信微元ios充值时使用的界面）
        UIManager.GetInstance().HidePanel("RechargePanel");
    }

    //接收微信下单
    public void RecLTC_WeiXinRechargeOrderMsg(LTC_WeiXinRechargeOrderMsg msg)
    {
        SDKManager.GetInstance().ShowOrHideWaitPanel(false, "请稍等");

        // The order string is read as URL?query. With no '?', sArray[1] throws. The text after '?'
        // is split into key=value pairs.
        string[] sArray = msg.orderStr.Split('?');
        string url = sArray[0];
        string[] paramArray = sArray[1].Split('&');

        Dictionary<string,string>  propDic = new Dictionary<string,string>();
        for(int i = 0;i<paramArray.Length;i++)
        {
            
            string[] sArray1 = paramArray[i].Split('=');
            // Only the text between the first and second '=' becomes the value, and a repeated key
            // makes Dictionary.Add throw.
            propDic.Add(sArray1[0],sArray1[1]);
        }
        
        GlobalMonoMgr.GetInstance().StartCoroutine(WwwInfo(url, propDic));
    }

    IEnumerator WwwInfo(string url,Dictionary<string,string> propDic)
    {
        WWWForm form = new WWWForm(); 

        foreach(string key in propDic.Keys)
        {
            form.AddField(key,propDic[key]);
        }
        
        WWW postData = new WWW(url, form);
        // Yielding the WWW object suspends the coroutine until the POST completes.
        yield return postData;
        if (postData.error != null)
        {
            Debug.Log(postData.error);
        }
        else
        {
            Debug.Log(postData.text);
            
            string info = postData.text;
          
            // A reply containing "html" is taken as a redirect page. For example, if "http" sits
            // at index 10 and "method" at index 40, 30 characters are cut, and the last 2 are
            // dropped, leaving 28.
            if(info.IndexOf("html") != -1)
            {
                int beginIndex = info.IndexOf("http");
                int endIndex = info.IndexOf("method");
                string urlStr = info.Substring(beginIndex,(endIndex-beginIndex));
                urlStr = urlStr.Substring(0,urlStr.Length-2);
                Debug.Log(urlStr);
                Application.OpenURL(urlStr);
                UIManager.GetInstance().HidePanel("RechargePanel");
            }
            else
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("签名错误,请重试");
            }
        }
    }

    //充值结果反馈
    public void RecLTC_RechargeResultMsg(LTC_AliRechargeResultMsg msg)
    {        
        // Only result 1 counts as success; the panel is hidden in either case.
        if(msg.result ==1)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("充值成功");
        }
        else
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("充值失败");
        }
        RechargeMgr.GetInstance().HideRechargePanel();
    }

    //收到是否是ios转发的消息
    public void RecLTC_IsIosPaymentMsg(LTC_IsIosPaymentMsg msg)
    {
        isIosPayment = false;
        //更新可充值数量
        UIManager.GetInstance().GetPanel<RechargePanel>("RechargePanel").UpdateRechargeMoney();

    }
}
