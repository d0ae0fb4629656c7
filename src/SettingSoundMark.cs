/// <summary>
/// 声音设置标记, 见 MarkUtil
/// </summary>
public class SettingSoundMark
{
    public enum ID
    {
        AllMsg = MarkUtil.MARK_CLOSE_MSG_SOUND,    //关闭消息提示音
    }
}
