/// <summary>
/// UserInfo.userSet 的功能标记位
/// </summary>
public enum E_MARK
{
    NO_DISTURB = 1,             //免打扰
    FUNCTION_VIDEO_CALL = 16,   //关闭来电铃声
}
