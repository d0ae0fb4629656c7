/// <summary>
/// 分享请求结果
/// </summary>
public class LTC_GetShareMoenyResultMsg : Message
{
    /// <summary>
    /// 没有数据
    /// </summary>
    protected override int writing() {
        return base.writing();
    }

    /// <summary>
    /// 没有数据
    /// </summary>
    protected override int reading() {
        return base.reading();
    }

    /// <summary>
    /// 没有数据
    /// </summary>
    public override int getBytesNum(){
        var l_num = 0;
        return l_num;
    }

    public override int getID() {
        return (int) E_PROTOCAL_MESSAGE.LTC_480;
    }
}
