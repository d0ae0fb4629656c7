/*
 * Edits the main user's profile: name, introduction, head picture, birth date, birth place, sex
 * and up to five album pictures. ShowMe fills the fields from UserMgr.mainUserInfo and queues
 * FtpMgr downloads whose callbacks add the head and album items. Saving asks for confirmation,
 * uploads only the head and album files that differ from the stored profile, and counts finished
 * uploads in UploadOver. Once every upload has reported and none failed, it sends the profile
 * messages and hides. HideMe returns album items to the CachePoolMgr "User" pool and clears the
 * inputs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// 功能：编辑界面
/// </summary>
public class EditPanel : MyBasePanel
{
    /// <summary>
    /// Album layout: item i sits at x = INIT_POS_X + i*OFFSET_W, y = OFFSET_H, and the content is
    /// count*OFFSET_W wide (see UpdatePos).
    /// </summary>
    private const int INIT_POS_X = 0;
    private const int OFFSET_W = 230;
    private const int OFFSET_H = 100;
    private InputField _inputName;
    private InputField _inputIntroduce;    
    private Image _imgHead;
    private RectTransform _rootContent;
    private RectTransform _picContent;
    /// <summary>
    /// Head file name without folder or extension, set by ChangeHead; an empty value means no head
    /// was chosen.
    /// </summary>
    private string _headPath = string.Empty;
    /// <summary>
    /// Album items in display order; their imagePath values become the saved ';'-joined list.
    /// </summary>
    private List<ImagePicItem> _picList = new List<ImagePicItem>();
 
    /// <summary>
    /// Bookkeeping for one save. _nowUploadNum counts queued uploads and _upLoadOverNum finished
    /// ones. _isUploadSuccess turns false on any failure, and _needUploadImg marks a new album
    /// picture. SureSave resets all four.
    /// </summary>
    private int _upLoadOverNum;
    private int _nowUploadNum;
    private bool _isUploadSuccess = true;
    private bool _needUploadImg = false;
    public EditPanel() { }

    public override void InitPanelInfo()
    {
        base.InitPanelInfo();
        _inputName = GetControl<InputField>("inputName");
        _inputIntroduce = GetControl<InputField>("inputInformation");
        _imgHead = GetControl<Button>("btnHead").GetComponent<Image>();

        _rootContent = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "Content");
        _picContent = GlobalUtil.GetChildGameObjectComponent<RectTransform>(this.gameObject, "PicContent");

        SetCoverPanel(true);
        HideMe();
    }
    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);
        if (control.name == "btnAdd")
        {
            // Caps the album at five pictures before GetPicPanel opens.
            if (_picList.Count >= 5)
            {
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("最多只能有5张相册图片");
                return;
            }
            GetPicPanel panel = BaseManager<UIManager>.GetInstance().ShowPanel<GetPicPanel>("GetPicPanel");
            panel.SetPicName(E_CAMERA_TYPE.EDITOR_PIC, "p" + SystemUtil.GetTotalMillisecondsStr() + ".jpg");
        }
        else if (control.name == "btnHead")
        {
            GetPicPanel panel = BaseManager<UIManager>.GetInstance().ShowPanel<GetPicPanel>("GetPicPanel");
            panel.SetPicName(E_CAMERA_TYPE.EDITOR_HEAD,"head"+ SystemUtil.GetTotalMillisecondsStr()+".jpg");
        }
        else if (control.name == "btnSave")
        {
            // Saving only happens through this confirmation dialog, which calls SureSave.
            BaseManager<TipsMgr>.GetInstance().ShowTwoBtnTip("确定保存?", E_TIP_TITLE.TIP, new CallBack(SureSave), null,"确定");
        }
        else if (control.name == "btnDelName")
        {
            _inputName.text = string.Empty;
        }
        else if (control.name == "btnDelInfo")
        {
            _inputIntroduce.text = string.Empty;
        }
        else if (control.name == "btnBorn")
        {
            ChoiceDataPanel panel = BaseManager<UIManager>.GetInstance().ShowPanel<ChoiceDataPanel>("ChoiceDataPanel");
            // The date and place pickers write back through SaveData and SavePos, which only set
            // label text; the values are sent at save time.
            panel.SetCallBack(SaveData);
        }
        else if (control.name == "btnPos")
        {
            ChoicePosPanel panel = BaseManager<UIManager>.GetInstance().ShowPanel<ChoicePosPanel>("ChoicePosPanel");
            panel.SetCallBack(SavePos);
        }
    }

    private void SaveData(string data)
    {     
            GetControl<Text>("txtBorn").text = data;       
    }

    private void SavePos(string pos)
    {
        GetControl<Text>("txtPos").text = pos;
    }

    private void SureSave() {
        // Name and introduction must both be non-empty and a head must be chosen before anything
        // is uploaded.
        if (_inputName.text == string.Empty || _inputIntroduce.text == string.Empty ) {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("名字和自我介绍不能为空!");
            return;
        }
        if (_headPath == string.Empty)
        {
            BaseManager<TipsMgr>.GetInstance().ShowCenterTip("没有选择用户头像");
            return;
        }
        BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(true,"上传中");
        // Counters are reset before any task is queued, so counts from an earlier save do not
        // carry over.
        _upLoadOverNum = 0;
        _isUploadSuccess = true;
        _nowUploadNum = 0;
        _needUploadImg = false;
        UserInfo info = BaseManager<UserMgr>.GetInstance().mainUserInfo;
        // The head is uploaded only when its name differs from the stored userHead.
        if (info.userHead != _headPath)
        {
            _nowUploadNum++;
            BaseManager<FtpMgr>.GetInstance().AddUploadTask(info.userID, _headPath, true, UploadOver);
        }
        // An album picture counts as new when its name is not among the stored imgInfo entries,
        // and only new ones are uploaded.
        List<string> imgPaths = new List<string>(TextUtil.splitStr(info.imgInfo, 1));
        for (int i = 0; i < _picList.Count; i++)
        {
            if (imgPaths.IndexOf(_picList[i].imagePath) == -1)
            {
                _nowUploadNum++;
                _needUploadImg = true;
                BaseManager<FtpMgr>.GetInstance().AddUploadTask(info.userID, _picList[i].imagePath, true, UploadOver);
            }
        }
        // With nothing queued, UploadOver(null) runs the finish step at once: 1 finished >= 0
        // queued.
        if (_nowUploadNum == 0)
        {
            UploadOver(null);
        }
    }

    private void UploadOver(FtpTaskInfo info)
    {
        // Called once per finished upload, or once with null when nothing was queued; a null info
        // counts as finished without changing success.
        _upLoadOverNum++;
        if (info != null)
        {
            if (!info.isSuccess)
            {
                _isUploadSuccess = false;
            }
        }
        
        // Continues only after every queued upload has reported. With two uploads, the first call
        // sees 1 < 2 and stops, and the second carries on.
        if (_upLoadOverNum >= _nowUploadNum)
        {
            BaseManager<SDKManager>.GetInstance().ShowOrHideWaitPanel(false, "请稍等");
            if (_isUploadSuccess)
            {
                string imgPath = string.Empty;
                // Joins the current album names with ';', e.g. items a, c, d give "a;c;d".
                for (int i = 0; i < _picList.Count; i++)
                {
                    imgPath += _picList[i].imagePath;
                    if (i != _picList.Count - 1)
                    {
                        imgPath += ";";
                    }
                }
                UserInfo mainInfo = BaseManager<UserMgr>.GetInstance().mainUserInfo;
                //防止删除了imageinfo的图片，却没修改掉
                string lastImgInfo = string.Empty;
                // Example: stored "a;b;c" with current "a;c;d" keeps "a;c". That differs from the
                // stored value and is sent below.
                string[] oldImgs=  TextUtil.splitStr(mainInfo.imgInfo,1);
                for (int i = 0; i <oldImgs.Length; i++)
                {
                    if (imgPath.IndexOf(oldImgs[i]) != -1)
                    {
                        lastImgInfo += oldImgs[i] + ";";
                    }
                }
                if (lastImgInfo.Length > 0)
                {
                    // Drops the ';' added after the last kept entry.
                    lastImgInfo = lastImgInfo.Substring(0, lastImgInfo.Length-1);
                }
                if (lastImgInfo != mainInfo.imgInfo)
                {                  
                    BaseManager<UserMgr>.GetInstance().SendCTL_ChangeUserInfoMsg(E_CONTROL_USER_INFO.E_COUI_IMAGE_INFO, lastImgInfo, 0, 0);
                }
                // Sex, birth date and birth place are sent on every successful save; ToggleMan on
                // sends 1, otherwise 0.
                BaseManager<UserMgr>.GetInstance().SendCTL_ChangeUserInfoMsg(E_CONTROL_USER_INFO.E_COUI_SEX,string.Empty,(GetControl<Toggle>("ToggleMan").isOn?1:0),0);
                BaseManager<UserMgr>.GetInstance().SendCTL_ChangeUserInfoMsg(E_CONTROL_USER_INFO.E_COUI_BIRTH_DAY,this.GetControl<Text>("txtBorn").text,0, 0);
                BaseManager<UserMgr>.GetInstance().SendCTL_ChangeUserInfoMsg(E_CONTROL_USER_INFO.E_COUI_BIRTH_PLACE, this.GetControl<Text>("txtPos").text,0, 0);
                // Changes to name, introduction or head, or any new album picture, go to
                // SendCTL_CheckUserInfoMsg with the full album list and a review tip. Otherwise
                // only the direct messages above were sent.
                if (_inputName.text != mainInfo.userName || _inputIntroduce.text != mainInfo.information || _headPath != mainInfo.userHead || _needUploadImg)
                {
                    BaseManager<UserMgr>.GetInstance().SendCTL_CheckUserInfoMsg(_inputName.text,_inputIntroduce.text,_headPath,imgPath);
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("上传成功,等待审核");
                }     
                else
                {
                    BaseManager<TipsMgr>.GetInstance().ShowCenterTip("修改成功");
                }
                HideMe();
            }
            else
            {
                // On failure the panel stays open so the user can save again.
                BaseManager<TipsMgr>.GetInstance().ShowCenterTip("上传失败,请重新保存");
            }
        }
    }



    public override void ShowMe()
    {
        base.ShowMe();
        // Fields are refilled from mainUserInfo on every show.
        InitInfo();        
    }
    public override void HideMe()
    {
        base.HideMe();
        // Album items go back to the pool and the list is emptied, so the next ShowMe rebuilds it
        // from downloads.
        for (int i = 0; i < _picList.Count; i++)
        {
            BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("User",_picList[i].gameObject);
        }
        _picList.Clear();
        
        _inputIntroduce.text = string.Empty;
        _inputName.text = string.Empty;
        _picContent.localPosition = Vector3.zero;
        // The head image goes back to the UI/normal sprite from Resources.
        _imgHead.overrideSprite = Resources.Load<Sprite>("UI/normal");
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    private void InitInfo()
    {        
        UserInfo info = BaseManager<UserMgr>.GetInstance().mainUserInfo;

        if (info.userHead != string.Empty)
        {
            // Head and album pictures arrive later through HeadDownOver and PicDownOver, while the
            // text fields below are filled at once.
            BaseManager<FtpMgr>.GetInstance().AddDownloadTask(info.userID, info.userHead, HeadDownOver, true);
        }

        if (info.imgInfo != string.Empty)
        {
            string[] imgPaths = TextUtil.splitStr(info.imgInfo,1);

            for (int i = 0; i < imgPaths.Length; i++)
            {
                BaseManager<FtpMgr>.GetInstance().AddDownloadTask(info.userID, imgPaths[i], PicDownOver, true);               
            }
        }
      
        _inputName.text = info.userName;
        _inputIntroduce.text = info.information;
        GetControl<Text>("txtID").text = info.userID.ToString();
        GetControl<Text>("txtBorn").text = info.userBorn;
        GetControl<Text>("txtPos").text = info.userPos;
        
        // ToggleMan is on for sex 1 and ToggleWoman for sex 0; any other value leaves both off.
        GetControl<Toggle>("ToggleMan").isOn = info.sex == 1;
        GetControl<Toggle>("ToggleWoman").isOn = info.sex == 0;
    }

    #region 下载图片相关
    private void HeadDownOver(FtpTaskInfo info)
    {
        // Ignores failed downloads and any that finish after the panel was hidden, so nothing is
        // added to a hidden, cleared panel.
        if (!info.isSuccess || !isShow)
            return;

        ChangeHead(info.savePath,true);
    }
    private void PicDownOver(FtpTaskInfo info)
    {
        if (!info.isSuccess || !isShow)
            return;
        AddImagePic(info.savePath, true);
    }


    #endregion


    public void ChangeHead(string path, bool isInit = false)
    {
        if (!isInit)
        {
            // isInit selects LoadHeadImage for downloaded files and LoadHeadImageNoPersistent for
            // newly picked ones.
            BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImageNoPersistent(_imgHead, path));
        }
        else
        {
            BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgHead, path));
        }
        // Stores the bare file name, so "a/b/head123.jpg" becomes "head123". With no '/',
        // LastIndexOf gives -1 and the whole string is kept. The name must contain '.', or
        // Substring receives -1 and throws.
        _headPath = path.Substring(path.LastIndexOf('/')+1);
        _headPath = _headPath.Substring(0, _headPath.IndexOf('.'));     
    }
    public void AddImagePic(string path, bool isInit = false)
    {
        // Items come from the CachePoolMgr "User" pool and go back there through RemoveImageItem
        // or HideMe.
        ImagePicItem item = BaseManager<CachePoolMgr>.GetInstance().GetObject("User", "ImagePicItem").GetComponent<ImagePicItem>();
        item.InitImage(path,isInit);
        item.transform.SetParent(_picContent.transform);
        // SetParent keeps the world scale, so local scale is reset to one under the content.
        item.transform.localScale = Vector3.one;
        _picList.Add(item);
        UpdatePos();
    }

    public void RemoveImageItem(ImagePicItem item)
    {
        BaseManager<CachePoolMgr>.GetInstance().RmoeveObject("User",item.gameObject);
        _picList.Remove(item);

        // Re-layout closes the gap left by the removed item.
        UpdatePos(); 
    }
    private void UpdatePos()
    {
        for (int i = 0; i <_picList.Count; i++)
        {
            // Example: three items sit at x 0, 230 and 460, and the content becomes 690 wide.
            _picList[i].transform.localPosition = new Vector3(INIT_POS_X+i*OFFSET_W , OFFSET_H, 0);
        }
        _picContent.sizeDelta = new Vector2(_picList.Count * OFFSET_W, _picContent.sizeDelta.y);
    }
}
