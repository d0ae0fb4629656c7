/*
 * A singleton that keeps an estimate of server time and tracks which main page is shown.
 * Heartbeats set _serverTime, and Update, registered once in the constructor, advances it by each
 * frame's length in milliseconds between heartbeats. ChangePage hides all panels and shows the one
 * for the new page, but refuses pages other than MAIN and LOGIN until the user is logged in.
 * ShowNowPage switches the current page's panel on or off.
 */
using UnityEngine;

/// <summary>
/// 主管理器
/// </summary>
public class MainMgr : BaseManager<MainMgr>
{
    /// <summary>
    /// 当前协议通知的服务器时间
    /// </summary>
    private long _serverTime = 0;

    //当前显示页面
    private E_MAIN_PAGE _nowPage = E_MAIN_PAGE.MAIN;

    public MainMgr()
    {
        //注册帧回调
        GlobalMonoMgr.GetInstance().AddUpdateListener(Update);
    }

    /// <summary>
    /// Frame time is cut down to whole milliseconds each frame before it is added; for example, a
    /// 16.7 ms frame adds 16.
    /// </summary>
    public void Update()
    {
        //添加时间
        _serverTime += (int)(Time.deltaTime * 1000);
    }

    /// <summary>
    /// 获取当前服务器时间
    /// </summary>
    public long serverTime
    {
        get
        {
            return _serverTime;
        }
    }

    public void UpdateMainMsgTips(bool isShow)
    {
        MainPanel panel = UIManager.GetInstance().GetPanel<MainPanel>("MainPanel");
        panel.ShowOrHideMsgTips(isShow);
        MessagePanel msgPanel = UIManager.GetInstance().GetPanel<MessagePanel>("MessagePanel");
        msgPanel.ShowOrHideNewMsg(isShow);
    }

    /// <summary>
    /// 隐藏主界面所有页面
    /// </summary>
    public void HideAll()
    {
        UIManager.GetInstance().HideAllPanel();
        SDKManager.GetInstance().ShowRechargePanel(false);
    }

    /// <summary>
    /// 显示当前界面
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowNowPage(bool isShow)
    {
        MyBasePanel panel = null;
        switch (_nowPage)
        {
            case E_MAIN_PAGE.MAIN:
                panel = UIManager.GetInstance().GetPanel<RankMainPanel>("RankMainPanel");
                break;
            case E_MAIN_PAGE.MSG:
                panel = UIManager.GetInstance().GetPanel<MessagePanel>("MessagePanel");
                break;
            // No panel is looked up for FRIENT, so panel stays null and nothing is toggled.
            case E_MAIN_PAGE.FRIENT:
                break;
            case E_MAIN_PAGE.SELF:
                panel = UIManager.GetInstance().GetPanel<UserPanel>("UserPanel");
                break;
            default:
                break;
        }

        if (panel != null)
        {
            panel.SetShowEnable(isShow);
        }
    }

    /// <summary>
    /// 切换显示界面
    /// </summary>
    public void ChangePage(E_MAIN_PAGE page)
    {
        // Choosing the page already shown does nothing, so its panel is not hidden and shown
        // again.
        if (_nowPage == page)
        {
            return;
        }

        // For a user who is not logged in, the tab bar is reset to MAIN and _nowPage keeps its old
        // value.
        if (page != E_MAIN_PAGE.MAIN && page != E_MAIN_PAGE.LOGIN && !UserMgr.GetInstance().CheckLogined())
        {
            UIManager.GetInstance().GetPanel<MainPanel>("MainPanel").ResetMain();
            return;
        }

        //更改当前显示界面
        _nowPage = page;
        //隐藏当前所有界面
        HideAll();


        //界面处理
        switch (_nowPage)
        {
            case E_MAIN_PAGE.MAIN:
                UIManager.GetInstance().ShowPanel<RankMainPanel>("RankMainPanel");
                break;
            case E_MAIN_PAGE.MSG:
                UIManager.GetInstance().ShowPanel("MessagePanel");
                break;
            case E_MAIN_PAGE.FRIENT:
                UIManager.GetInstance().ShowPanel("FriendPanel");
                break;
            case E_MAIN_PAGE.SELF:
                // The SELF page calls InitPanel every time it is opened, not only the first time.
                UserPanel panel = UIManager.GetInstance().ShowPanel<UserPanel>("UserPanel");
                panel.InitPanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 处理心跳包
    /// </summary>
    /// <param name="msg"></param>
    public void RecLTC_HeartBeatMsg(LTC_HeartBeatMsg msg)
    {
        if (_serverTime == 0)
        {
            _serverTime = msg.serverTime;
        }
        // Each heartbeat replaces the local clock, so drift from adding up frame times is
        // corrected on every heartbeat.
        _serverTime = msg.serverTime;
    }


}
