using UnityEngine;

public class MarkUtil
{
    /// <summary>
    /// 免打扰标记
    /// </summary>
    public const int MARK_NOT_DISTURB = 1;
    /// <summary>
    /// 镜头后置标记
    /// </summary>
    public const int MARK_CAMERA_BACK = 2;
    /// <summary>
    /// 不让被查看信息标记
    /// </summary>
    public const int MARK_CANT_SEE_ME = 4;
    /// <summary>
    /// 静音抖动
    /// </summary>
    public const int MARK_MUTE_PULL = 8;
    /// <summary>
    /// 关闭通话音乐
    /// </summary>
    public const int MARK_CLOSE_CALL_MUSIC = 16;
    /// <summary>
    /// 关闭留言声音
    /// </summary>
    public const int MARK_CLOSE_MSG_SOUND = 32;
}
