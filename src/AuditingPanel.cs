/*
 * Drives an audit panel where the user sets a head picture and records a check video stored under
 * persistentDataPath/UserInfo/<userID>/Video. Recording and playback go through SDKManager.
 * VideoRecorderOver then checks the file, swaps the record button for the play and re-record
 * buttons, and starts LoadVideoTex, which loads CheckPic.jpg into the video image through
 * ChangeVideo. Every hide calls DeleteVideo, which removes both files, clears the preview and
 * resets UserMgr.isRecorderVideo whenever a main user is set. OnPointerClick dispatches on the
 * clicked control's name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
/// <summary>
/// 功能：认证界面
/// </summary>
public class AuditingPanel : MyBasePanel
{
    /// <summary>
    /// Scroll content; ShowMe moves it back to the zero local position.
    /// </summary>
    private RectTransform _content;
    private Image _imgHead;
    private Image _imgVideo;
    /// <summary>
    /// The record button shows while no recording exists, and play and re-record replace it
    /// afterwards (see ChangeVideoBtnType).
    /// </summary>
    private Button _btnRecorder;
    private Button _btnPlay;
    private Button _btnRe;

  
    public AuditingPanel() { }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _imgHead = GlobalUtil.GetChildGameObjectComponent<Image>(gameObject, "btnHead");
        _imgVideo = GetControl<Image>("imgVideoPic");
        _content = GlobalUtil.GetChildGameObjectComponent<RectTransform>(gameObject, "Content");
        _btnRecorder = GetControl<Button>("btnRecorder");
        _btnPlay = GetControl<Button>("btnPlay");
        _btnRe = GetControl<Button>("btnReRecorder");
        // Play and re-record start hidden, the same state that ChangeVideoBtnType(false) gives.
        _btnPlay.gameObject.SetActive(false);
        _btnRe.gameObject.SetActive(false);
        // HideMe has to run after the lookups above, because it calls DeleteVideo and
        // ChangeVideoBtnType, which use _imgVideo and the three buttons.
        HideMe();
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // Each showing starts with the content at the same position.
        _content.localPosition = Vector3.zero;
    }
    public override void HideMe()
    {
        base.HideMe();
        DeleteVideo();
        ChangeVideoBtnType(false);
    }
    /// <summary>
    /// 删除视频
    /// </summary>
    private void DeleteVideo()
    {
        // The flag is cleared before the null check, so it resets even without a main user; in
        // that case no file is deleted and the preview is left as it is.
        BaseManager<UserMgr>.GetInstance().isRecorderVideo = false;
        if (BaseManager<UserMgr>.GetInstance().mainUserInfo == null) return;
        // These are the same folder and file names used for recording, playback and LoadVideoTex.
        string path = Application.persistentDataPath + "/UserInfo/" + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID + "/Video/CheckPic.jpg";

        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }
        path = Application.persistentDataPath + "/UserInfo/" + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID + "/Video/Check.mp4";
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }

        _imgVideo.overrideSprite = null;
        // Alpha 0 hides the empty image; ChangeVideo sets the colour back to white.
        _imgVideo.color = new Color(0, 0, 0, 0);
    }

    public void ChangeHead(Texture2D tex)
    {
        // Uses the whole texture with a zero pivot.
        _imgHead.overrideSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
    }

    public void ChangeVideo(Texture2D tex)
    {
        // Marks that a video preview is loaded; DeleteVideo clears the flag.
        BaseManager<UserMgr>.GetInstance().isRecorderVideo = true;
        float w = tex.width;

        // Keeps the full texture width and takes the height that matches the image's height/width
        // ratio, capped at the texture height. Example: a 720x1280 texture in a 360x480 rect gives
        // h = 720/360*480 = 960, so the sprite uses 720x960 from the texture origin; a 720x500
        // texture would cap h at 500.
        float h = tex.width / _imgVideo.rectTransform.rect.width * _imgVideo.rectTransform.rect.height;
        if (h > tex.height)
        {
            h = tex.height;
        }
        _imgVideo.overrideSprite = Sprite.Create(tex, new Rect(0, 0, w, h), Vector2.zero);
        _imgVideo.color = Color.white;

    }

    /// <summary>
    /// 视频录制完成
    /// </summary>
    public void VideoRecorderOver(string path, string checkNum)
    {
        // The incoming path is relative to persistentDataPath, like the folder passed to
        // RecorderVideo.
        path = Application.persistentDataPath+path;
        bool isOver = System.IO.File.Exists(path);
        // The buttons switch only when the file exists; if it is missing, the record button stays
        // visible.
        ChangeVideoBtnType(isOver);
        if (isOver)
        {
            // The coroutine runs on the GlobalMonoMgr instance and loads the CheckPic.jpg image,
            // not the video file.
            BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadVideoTex());
        }
    }
    /// <summary>
    /// 修改按钮类型
    /// </summary>
    /// <param name="isRecorderOver"></param>
    public void ChangeVideoBtnType(bool isRecorderOver)
    {
        _btnRecorder.gameObject.SetActive(!isRecorderOver);
        _btnPlay.gameObject.SetActive(isRecorderOver);
        _btnRe.gameObject.SetActive(isRecorderOver);
    }

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

        if (control.name == "btnHead")
        {
            GetPicPanel panel = BaseManager<UIManager>.GetInstance().ShowPanel<GetPicPanel>("GetPicPanel");
            panel.SetPicName(E_CAMERA_TYPE.AUDITING_HEAD, "head" + SystemUtil.GetTotalMillisecondsStr() + ".jpg");
        }
        else if (control.name == "btnRecorder")
        {
            // Passes the Video folder without persistentDataPath and the file name Check.mp4;
            // mainUserInfo must be set here because it is dereferenced.
            BaseManager<SDKManager>.GetInstance().RecorderVideo((int)E_CAMERA_TYPE.AUDITING_VIDEO_RECORDER, "/UserInfo/" + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID.ToString() + "/Video", "Check.mp4");
        }
        else if (control.name == "btnPlay")
        {
            // Playback receives a full path, so persistentDataPath is prefixed here.
            BaseManager<SDKManager>.GetInstance().PlayVideo(Application.persistentDataPath + "/UserInfo/" + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID + "/Video/Check.mp4");
        }
        else if (control.name == "btnReRecorder")
        {
            // Makes the same call as btnRecorder, with the same folder and file name.
            BaseManager<SDKManager>.GetInstance().RecorderVideo((int)E_CAMERA_TYPE.AUDITING_VIDEO_RECORDER, "/UserInfo/" + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID.ToString() + "/Video", "Check.mp4");
        }

        else if (control.name == "btnFuZhi")
        {
            BaseManager<SDKManager>.GetInstance().FuZhiJianQieBan(GetControl<Text>("txtQQ").text);
        }
        else if (control.name == "btnUp")
        {
            BaseManager<UserMgr>.GetInstance().SubmitAudit();
        }
        else if (control.name == "btnClose")
        {
            HideMe();
            // Hiding first deletes the recording, and then AgreementPanel is shown.
            BaseManager<UIManager>.GetInstance().ShowPanel("AgreementPanel");
        }
    }

    private IEnumerator LoadVideoTex()
    {
        string path = "file://" + Application.persistentDataPath + "/UserInfo/" + BaseManager<UserMgr>.GetInstance().mainUserInfo.userID + "/Video/CheckPic.jpg";
        WWW www = new WWW(path);
        while (!www.isDone)
        {

        }
        yield return www;
        ChangeVideo(www.texture);
    }
    
}
