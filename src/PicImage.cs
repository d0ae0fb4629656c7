/*
 * Shows one user's picture on a button. InitPicInfo makes the image fully transparent and queues a
 * download for that user. When a download succeeds for the user still assigned, the file is loaded
 * into the button image and its alpha is faded up to 1. Both coroutines run on the shared
 * GlobalMonoMgr, and _loadCor holds the last one started so ResetInfo can stop it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PicImage : MonoBehaviour
{
    private Button _btnPic;
    private Image _imgBtn;
    private int _alphaChangeSpeed = 5;
    private int _userID;
    private Coroutine _loadCor;

    private void Awake()
    {
        _btnPic = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject,"btnPic");
        _imgBtn = _btnPic.GetComponent<Image>();
        _btnPic.onClick.AddListener(ClickImg);
    }
    public void ResetInfo()
    {
        StopAllCoroutines();
        BaseManager<GlobalMonoMgr>.GetInstance().StopCoroutine(_loadCor);
        _imgBtn.color = new Color(1,1,1,0);
    }
    public void InitPicInfo(int userID,string path)
    {
        ResetInfo();
        _userID = userID;
        if (path != string.Empty)
        {
            BaseManager<FtpMgr>.GetInstance().AddDownloadTask(userID, path, DownLoadOver, true);
        }
       
    }
    public void DownLoadOver(FtpTaskInfo info)
    {
        if (info.isSuccess && info.userID == _userID)
        {
            _loadCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(
                LoadImageUtil.LoadHeadImage(_imgBtn, info.savePath, SetImgOver));
        }
    }
    private void SetImgOver()
    {
        _loadCor = BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(ChangeImgAlpha());
    }
    IEnumerator ChangeImgAlpha()
    {
        float alpha = _imgBtn.color.a;
        while (alpha < 1)
        {
            // At speed 5, each frame adds deltaTime times 5, so a fade from alpha 0 takes about
            // 0.2 seconds.
            alpha += Time.deltaTime* _alphaChangeSpeed;
            _imgBtn.color = new Color(1, 1, 1, alpha);
            yield return 1;
        }
    }

    private void ClickImg()
    {

    }
}
