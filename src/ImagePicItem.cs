/*
 * Represents one album picture: it loads a picture into its own Image and exposes the file's bare
 * name as imagePath, which EditPanel compares with the stored imgInfo entries. Its delete button
 * forwards the item to UserMgr.RemovePicItem.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 功能：选择背景图片项
/// </summary>
public class ImagePicItem : MonoBehaviour
{
    private Image _imgPic;
    private Button _btnDel;

    private string _imagePath;
  

    void Awake()
    {
        _imgPic = this.gameObject.GetComponent<Image>();
        _btnDel = GlobalUtil.GetChildGameObjectComponent<Button>(gameObject, "btnDel");
        _btnDel.onClick.AddListener(DelImage);

    }
    private void DelImage()
    {
        BaseManager<UserMgr>.GetInstance().RemovePicItem(this);
    }


    public void InitImage(string path,bool isInit)
    {
        if (!isInit)
        {
            BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImageNoPersistent(_imgPic, path));
        }
        else
        {
            BaseManager<GlobalMonoMgr>.GetInstance().StartCoroutine(LoadImageUtil.LoadHeadImage(_imgPic, path));
        }
        // Uses the same naming rule as EditPanel.ChangeHead, so "dir/p123.jpg" gives "p123".
        _imagePath = path.Substring(path.LastIndexOf('/') + 1);
        _imagePath = _imagePath.Substring(0, _imagePath.IndexOf('.'));     
    }
    public string imagePath {
        get {
            return _imagePath;
        }
    }
}
