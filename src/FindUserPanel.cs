/*
 * Drives a search-by-ID panel. btnFind checks the typed ID, shows a wait panel and sends a lookup
 * request; the reply comes back through InitFindResule, which stores it in _findInfo, fills the
 * name and description, shows the profile and add-friend buttons and starts a head image download.
 * HeadDownOver applies the image only if it still belongs to the current result. HideMe clears the
 * input, the buttons, the stored result and any running coroutines, so the panel starts empty when
 * shown again.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 查找玩家界面
/// </summary>
public class FindUserPanel : MyBasePanel
{
    /// <summary>
    /// _findInfo is null before a search and when no player matched, and btnUser and btnAddFriend
    /// do nothing while it is null.
    /// </summary>
    private UserItemInfo _findInfo = null;

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        SetCoverPanel(true);
        // The panel starts hidden, which also runs the reset in HideMe.
        HideMe();
    }

    public override void HideMe()
    {
        base.HideMe();
        //重置面板
        GetControl<InputField>("inputID").text = string.Empty;
        GetControl<Button>("btnUser").gameObject.SetActive(false);
        GetControl<Button>("btnAddFriend").gameObject.SetActive(false);
        _findInfo = null;
        // Stops any head image load still running, so it cannot replace the default image set on
        // the next line.
        StopAllCoroutines();
        GetControl<Image>("imgHead").overrideSprite = Resources.Load<Sprite>("UI/normal");

    }

    /// <summary>
    /// 响应点击
    /// </summary>
    /// <param name="control"></param>
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnFind")
        {
            string id = GetControl<InputField>("inputID").text;
            //为空
            if (id == string.Empty)
            {
                TipsMgr.GetInstance().ShowCenterTip("请输入要查找的ID");
                return;
            }
            //太长
            else if (id.Length >= 10)
            {
                TipsMgr.GetInstance().ShowCenterTip("ID最大位数为9位");
                return;
            }

            //显示等待界面
            SDKManager.GetInstance().ShowOrHideWaitPanel(true, "请稍等");
            //发送消息
            UserMgr.GetInstance().SendCTL_SeeUserInfoMsg(int.Parse(GetControl<InputField>("inputID").text));
        }
        else if (control.name == "btnUser")
        {
            if (_findInfo != null)
            {
                //显示个人主页界面
                UserInfoPanel panel = UIManager.GetInstance().ShowPanel<UserInfoPanel>("UserInfoPanel");
                panel.InitInfo(_findInfo);
            }
        }
        else if (control.name == "btnAddFriend")
        {
            if (_findInfo != null)
            {
                //发送申请添加好友
                FriendMgr.GetInstance().SendCTL_RequestAddFriendMsg(_findInfo.userID);
                TipsMgr.GetInstance().ShowCenterTip("请求已发送");
                // Hiding after the request resets the panel, which also clears _findInfo.
                HideMe();
            }
        }
    }

    public void InitFindResule(UserItemInfo info)
    {
        _findInfo = info;
        StopAllCoroutines();
        GetControl<Image>("imgHead").overrideSprite = Resources.Load<Sprite>("UI/normal");

        //取消等待界面
        SDKManager.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
        if (_findInfo == null)
        {
            TipsMgr.GetInstance().ShowCenterTip("不存在此ID玩家");

            GetControl<Button>("btnUser").gameObject.SetActive(false);
            GetControl<Button>("btnAddFriend").gameObject.SetActive(false);
        }
        else
        {
            StopAllCoroutines();

            GetControl<Button>("btnUser").gameObject.SetActive(true);
            GetControl<Button>("btnAddFriend").gameObject.SetActive(true);


            GetControl<Text>("txtName").text = _findInfo.userName;
            GetControl<Text>("txtInfo").text = _findInfo.userExplain;

            if (_findInfo.userHead != string.Empty)
            {
                //获取头像
                FtpMgr.GetInstance().AddDownloadTask(_findInfo.userID, _findInfo.userHead, HeadDownOver, true);
            }
        }
    }

    /// <summary>
    /// 头像下载完成
    /// </summary>
    /// <param name="info"></param>
    private void HeadDownOver(FtpTaskInfo info)
    {
        // Ignores failed downloads and downloads for a user who is no longer the current result,
        // such as a late reply from an earlier search.
        if (!info.isSuccess || _findInfo == null || info.userID != _findInfo.userID)
        {
            return;
        }
        StartCoroutine(LoadImageUtil.LoadHeadImage(GetControl<Image>("imgHead"), info.savePath, null));
    }
}
