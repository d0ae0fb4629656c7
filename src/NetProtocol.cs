/// <summary>
/// 服务器下发消息的协议号, 与对应消息类的 getID() 相同
/// </summary>
public enum NetProtocol
{
    /// <summary>
    /// Every value is written out and they are not in numeric order; a member added without a value
    /// would take the one before it plus one, so a new member right after FtpInfo = 138 would
    /// silently get 139.
    /// </summary>
    LoginRegisterIP = 103,
    WaitServer = 106,
    FtpInfo = 138,

    /// <summary>
    /// Blank lines split the members into groups whose ids are not contiguous, e.g. 113, 132 and
    /// 178 sit together here. C# lets two members share a value, so nothing stops a duplicate id;
    /// check the whole list before choosing one.
    /// </summary>
    SetRegisterInfo = 113,
    LoginRegisterResult = 132,
    GetLoginEmail = 178,
    NextClientExit = 236,
    ChangeUserInfo = 145,
    HeartBeat = 224,
    FeedBackResult = 244,
    CanCheckUserInfo = 297,
    CheckUserInfo = 299,
    SeeUserInfo = 359,
    CheckIDCardInfo = 401,

    RankingInfo = 194,
    RankingSubUserInfo = 195,
    RankingTotalInfo = 252,
    RankingTypeList = 324,
    GetAdvertInfo = 414,

    BeginVideoChat = 211,
    BeginTime = 227,
    OverCall = 230,
    CallUser = 254,
    CallResult = 255,
    DelVideoChat = 364,
    GetVideoChatID = 374,
    GetVideoChatList = 376,
    GetVideoChatListNew = 397,
    GiveGiftSuccess = 399,
    HideVideoChat = 463,

    AliRechargeResult = 220,
    AliRechargeOrder = 234,
    BankInfo = 311,
    WeiXinRechargeOrder = 461,
    IsIosPayment = 483,

    ShowTips = 232,

    GetGiftInfo = 501,
    ChatMsg = 260,

    RequestFriendList = 327,
    RequestAddFriend = 330,
    AddFriend = 331,
    DelFriend = 335,
    UpdateFriendType = 349,
    FriendLogin = 409,

    GetShareMoenyResult = 480,
}
