/*
 * Coroutines that read a local image file through WWW, show it on a UI Image cropped by SetHeadPic
 * to the Image's aspect ratio, and then run an optional callback. The two loaders differ only in
 * whether savePath is used as the full path or appended to persistentDataPath, so savePath must
 * bring its own leading separator in the second case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class LoadImageUtil
{
	public LoadImageUtil ()
	{
	}
    public static IEnumerator LoadHeadImage(Image img, string savePath, CallBack callBack = null)
    {
        string path = "file://" + savePath;

        WWW www = new WWW(path);
        while (!www.isDone)
        {
            yield return 1;
        }
        yield return www;

        Texture2D tex = www.texture;
        if (img != null && tex != null)
        {
            SetHeadPic(tex,img,callBack);
        }
        www.Dispose();
    }

    public static IEnumerator LoadHeadImageNoPersistent(Image img, string savePath, CallBack callBack = null)
    {
        string path = "file://" + Application.persistentDataPath + savePath;

        WWW www = new WWW(path);
        while (!www.isDone)
        {
            yield return 1;
        }
        yield return www;

        Texture2D tex = www.texture;
        if (img != null && tex != null)
        {
            SetHeadPic(tex, img, callBack);
        }
        www.Dispose();
    }

    /// <summary>
    /// Keeps the full texture width and takes the height that matches the Image's aspect ratio: for
    /// a 200x400 texture and a 100x50 rect, 200/100*50 = 100. The height is capped at the texture's
    /// own height, and the Rect starts at the texture origin.
    /// </summary>
    static void SetHeadPic(Texture2D tex, Image img, CallBack call)
    {
        float fWidth = tex.width;
        float fHeight = (tex.width / img.rectTransform.rect.width) * img.rectTransform.rect.height;
        if (fHeight > tex.height)
            fHeight = tex.height;

        img.overrideSprite = Sprite.Create(tex, new Rect(0, 0, fWidth, fHeight), Vector2.zero);

        if (call != null)
        {
            call();
        }
    }
}
