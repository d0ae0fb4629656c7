/// <summary>
/// 呼叫结果 LTC_CallResultMsg.result
/// </summary>
public enum E_CALL_RESULT
{
    SUCCESS = 0,    //已进入
    BUSY,           //正在通话
    CLOSE,          //视频聊天功能未开启
}
