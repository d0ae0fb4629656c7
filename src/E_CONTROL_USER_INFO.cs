/// <summary>
/// 修改用户信息的类型, 与 E_USER_INFO_TYPE 相同
/// </summary>
public static class E_CONTROL_USER_INFO
{
    /// <summary>
    /// Each value is the matching E_USER_INFO_TYPE member cast to byte, so those members must stay
    /// within 0–255.
    /// </summary>
    public const byte E_COUI_SEX = (byte)E_USER_INFO_TYPE.SEX;
    public const byte E_COUI_BIRTH_PLACE = (byte)E_USER_INFO_TYPE.BORN_POS;
    public const byte E_COUI_BIRTH_DAY = (byte)E_USER_INFO_TYPE.BORN_DATE;
    public const byte E_COUI_IMAGE_INFO = (byte)E_USER_INFO_TYPE.PIC;
}
