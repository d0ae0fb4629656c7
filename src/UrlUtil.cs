/*
 * Defines string constants for file suffixes, file name prefixes and folder fragments, plus a
 * resource path built at runtime.
 */
using UnityEngine;

public class UrlUtil
{
    //jpg图片后缀
    public const string S_JPEG = ".jpg";
    //MP4文件后缀
    public const string S_MP4 = ".mp4";
    //头像文件前缀
    public const string S_HEAD_PIC = "head";
    //相册文件前缀
    public const string S_ALBUM_PIC = "p";

    //实名认证身份证正面
    public const string S_REAL_NAME_FRONT = "front";
    //实名认证身份证反面
    public const string S_REAL_NAME_BACK = "back";
    //图片文件夹
    public const string S_PIC_PATH = "/Pic/";
    //视频文件夹
    public const string S_VIDEO_PATH = "/Video/";

    //用户相关图片资源
    public const string USER_INFO = "/UserInfo/";

    /// <summary>
    /// Unlike S_VIDEO_PATH, it has no trailing slash.
    /// </summary>
    public const string VIDEO_PATH = "/Video";

    //验证视频的文件名字
    public const string CHECK_VIDEO_FILE_NAME = "Check";

    /// <summary>
    /// Equals CHECK_VIDEO_FILE_NAME plus S_MP4.
    /// </summary>
    public const string CHECK_VIDEO_FILE = "Check.mp4";
    //拍摄验证视频的图片
    public const string VIDEO_PIC = "/Video/CheckPic.jpg";

    //AB包文件后缀
    public const string ASSETBUNDLE_SUFFIX = ".assetbundle";
    //bytes文件后缀
    public const string BYTES_SUFFIX = ".bytes";
    //U3D文件后缀
    public const string UNITY3D_SUFFIX = ".unity3d";

    /// <summary>
    /// Static rather than const because Application.dataPath is only known at runtime. The jar:file
    /// form with "!/" addresses a folder inside the archive at that path.
    /// </summary>
    public static string RES_PATH = "jar:file://" + Application.dataPath + "!/assets/DefaultRes/";
}
