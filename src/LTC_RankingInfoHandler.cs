/// <summary>
/// 服务器推送具体信息
/// </summary>
public class LTC_RankingInfoHandler : Handler
{
    public LTC_RankingInfoHandler()
        : base()
    {

    }

    /// <summary>
    /// Runs when a ranking detail message arrives: it casts the received message and hands it to
    /// RankingMgr, which decides what to do with it. The as cast gives null if message is another
    /// type, and that null is passed on unchanged.
    /// </summary>
    public override void action()
    {
        LTC_RankingInfoMsg temp = message as LTC_RankingInfoMsg;
        BaseManager<RankingMgr>.GetInstance().RecLTC_RankingInfoMsg(temp);
    }
}
/// <summary>
/// 服务器推送排行信息
/// </summary>
public class LTC_RankingTotalInfoHandler : Handler
{
    public LTC_RankingTotalInfoHandler()
        : base()
    {

    }

    /// <summary>
    /// Same relay for the full list of boards of one type.
    /// </summary>
    public override void action()
    {
        LTC_RankingTotalInfoMsg temp = message as LTC_RankingTotalInfoMsg;
        BaseManager<RankingMgr>.GetInstance().RecLTC_RankingTotalInfoMsg(temp);
    }
}
/// <summary>
/// 服务器推送排行列表信息
/// </summary>
public class LTC_RankingTypeListHandler : Handler
{
    public LTC_RankingTypeListHandler()
        : base()
    {

    }

    /// <summary>
    /// Relays the list of ranking types to RankingMgr.
    /// </summary>
    public override void action()
    {
        LTC_RankingTypeListMsg temp = message as LTC_RankingTypeListMsg;
        BaseManager<RankingMgr>.GetInstance().RecLTC_RankingTypeListMsg(temp);
    }
}
/// <summary>
/// 服务器推送统计人信息
/// </summary>
public class LTC_RankingUserInfoHandler : Handler
{
    public LTC_RankingUserInfoHandler()
        : base()
    {

    }

    /// <summary>
    /// Relays per-user ranking statistics to RankingMgr.
    /// </summary>
    public override void action()
    {
        LTC_RankingUserInfoMsg temp = message as LTC_RankingUserInfoMsg;
        BaseManager<RankingMgr>.GetInstance().RecLTC_RankingUserInfoMsg(temp);
    }
}
