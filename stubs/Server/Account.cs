// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// One account the stand-in keeps in memory (what a real server keeps in its database).
using System.Collections.Generic;

namespace ServerStandIn
{
    public class Account
    {
        // what the client sees in UserInfo (same names, same meanings)
        public int UserId;
        public string Phone = string.Empty;       // UserInfo.userAccount
        public string Password = string.Empty;    // UserInfo.passWord
        public string Name = string.Empty;
        public byte Sex;
        public string Head = string.Empty;        // FTP name of the head picture, without extension
        public string Video = string.Empty;
        public byte UserState = (byte)E_USER_STATE.NORMAL;                // 1 not certified, 2 under review, 3 failed, 4 anchor
        public int Money;                         // new accounts start with no money
        public int UserSet;                       // bit mask: 1 no-disturb, 16 call sound off, 32 message sound off
        public string Pos = string.Empty;
        public string Born = "1990-01-01";        // always a date: the client reads an age from it
        public string ImgInfo = string.Empty;     // ';'-separated FTP names
        public int ChargeStandard;
        public string GiftInfo = string.Empty;
        public string Information = string.Empty;
        public int IncomeMoney;
        public byte Identification;               // 1 pending, 3 approved
        public int ShareNum;
        public int ShareReward;
        public int ShareTotalReward;

        // server-side only
        public string PushToken = string.Empty;   // CTL_UserPostCodeMsg
        public byte PlatType;                     // CTL_UserFromPlatMsg
        public string PlatAccount = string.Empty;
        public Dictionary<int, byte> Friends = new Dictionary<int, byte>();                 // friend id -> friendType (0 friend, 1 blacklisted)
        public List<int> FriendRequests = new List<int>();                                  // ids of users whose friend request waits for this one's answer
        public Dictionary<int, List<ChatInfo>> OfflineChats = new Dictionary<int, List<ChatInfo>>(); // sender id -> chats kept until CTL_RequestOffLineMsgMsg

        /// <summary>A fresh UserInfo bean (each reply writes its own copy).</summary>
        public UserInfo ToUserInfo()
        {
            UserInfo info = new UserInfo();
            info.userID = UserId;
            info.userAccount = Phone;
            info.passWord = Password;
            info.userName = Name;
            info.sex = Sex;
            info.userHead = Head;
            info.userVideo = Video;
            info.userState = UserState;
            info.userMoney = Money;
            info.userSet = UserSet;
            info.userPos = Pos;
            info.userBorn = Born;
            info.imgInfo = ImgInfo;
            info.chargeStandard = ChargeStandard;
            info.giftInfo = GiftInfo;
            info.information = Information;
            info.incomeMoney = IncomeMoney;
            info.identification = Identification;
            info.shareNum = ShareNum;
            info.shareReward = ShareReward;
            info.shareTotalReward = ShareTotalReward;
            return info;
        }
    }
}
