/// <summary>
/// 挂断类型, CTL_OverCallMsg/LTC_OverCallMsg 的 overType
/// </summary>
public enum E_OVER_CALL_TYPE
{
    OTHER_DOWN = 1,     //对方挂断
    THIS_DOWN,          //自己挂断
    OLD_WIFI,           //推流网络错误 我方断网
    PUSH_BUSY,          //推流网络繁忙
    NET_ERROR,          //网络错误
    PUSH_ERROR,         //推流失败
    NO_CAMERA,          //摄像头失败
    NO_VOICE,           //麦克风失败
    PULL_ERROR,         //拉流失败
    TIP_NO_MONEY,       //余额不足
    PULL_NO_START,      //拉流没有开始
    TIME_OUT,           //连接超时
}
