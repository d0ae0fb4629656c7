/// <summary>
/// 协议号, 名字后面的数字就是协议号
/// </summary>
public enum E_PROTOCAL_MESSAGE
{
    /// <summary>
    /// Each value repeats the number in its name, so adding an entry means keeping both in step.
    /// </summary>
    CTA_101 = 101,
    ATC_103 = 103,
    ATC_106 = 106,
    LTC_138 = 138,
    CTL_219 = 219,
    LTC_220 = 220,
    LTC_234 = 234,
    CTL_235 = 235,
    CTL_310 = 310,
    LTC_311 = 311,
    CTL_312 = 312,
    CTL_313 = 313,
    CTA_459 = 459,
    LTC_461 = 461,
    CTL_477 = 477,
    LTC_480 = 480,
    LTC_483 = 483,
}
