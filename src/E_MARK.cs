/// <summary>
/// UserInfo.userSet 的功能标记位, 见 MarkUtil
/// </summary>
public enum E_MARK
{
    FUNCTION_VIDEO_CALL = MarkUtil.MARK_CLOSE_CALL_MUSIC,   //关闭来电铃声
}
