/// <summary>
/// 声音设置标记
/// </summary>
public class SettingSoundMark
{
    public enum ID
    {
        AllMsg = 32,    //关闭消息提示音
    }
}
