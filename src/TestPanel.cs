/*
 * Test panel for trying out tips and streaming calls. On init it splits a sample string with
 * TextUtil.splitStr and logs the first piece. Clicks are routed by control name to a pull call on
 * SDKManager, a centre tip, a one-button or two-button tip, or the wait panel. The two tip
 * callbacks open each other's kind of tip with a TIP title and null callbacks, so confirming
 * chains only one step.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 测试界面
/// </summary>
public class TestPanel : MyBasePanel
{
    
    string pushPath = "rtmp://video-center.alivecdn.com/LiveApp/123123?vhost=live.streamhost.example";
	string pullPath = "rtmp://live.streamhost.example/LiveApp/123123";
    

    /// <summary>
    /// 界面初始化
    /// </summary>
    public override void InitPanelInfo()
    {
        base.InitPanelInfo();

		string a = "6001|";
		// The first element of what splitStr returns is logged; what the 9 controls is not shown
		// here.
		string[] str = global::TextUtil.splitStr(a, 9);
		GlobalUtil.Log(str[0]);

    }



    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="control"></param>
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

        if (control.name == "btnPush")
        {
        	BtnClickPush();
        }
        else if (control.name == "btnPull")
        {
            BtnClickPull();
        }
        else if (control.name == "btnCenterTip")
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("中央提示测试");
        }
        else if (control.name == "btnTwoBtn")
        {
            // Confirming this dialog runs TwoCallBack, which opens a one-button tip.
            BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("网络环境不好，建议停止直播", E_TIP_TITLE.RECHARGE, TwoCallBack, null, "确定");
        }
        else if (control.name == "btnOneBtn")
        {
            // Confirming this dialog runs OneCallBack, which opens a two-button tip.
            BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("用户从别处登陆", E_TIP_TITLE.ERROR, OneCallBack, "确定");
        }
        else if (control.name == "btnWait")
        {
            // Shows the wait panel with sample text; nothing here hides it again.
            BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(true, "哈哈哈");
        }
    }
    private void TwoCallBack()
    {
        BaseManager<TipsMgr>.GetInstance().ShowOneBtnTip("用户从别处登陆", E_TIP_TITLE.TIP, null, "确定");
    }
    private void OneCallBack()
    {
        BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("网络环境不好，建议停止直播", E_TIP_TITLE.TIP, null, null, "确定");
    }
    



    public void BtnClickPull()
    {
		// Passes the stored pull address to SDKManager to start pulling.
		BaseManager<SDKManager>.GetInstance().BeginPull(pullPath);
    }

    public void BtnClickPush()
    {
        

    }
}
