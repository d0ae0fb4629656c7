/// <summary>
/// 添加好友回复
/// </summary>
public class LTC_AddFriendMsg : Message
{
	public FriendInfo friendInfo;

	public LTC_AddFriendMsg(){}
	protected override int writing()
	{
		// The whole FriendInfo is serialized as one bean; reading rebuilds it by the bean type
		// name "FriendInfo" and casts the result.
		this.writeBean(this.friendInfo);
		return base.writing();
	}

	protected override int reading()
	{
		this.friendInfo = this.readBean("FriendInfo") as FriendInfo;
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		// Size is whatever getNum reports for the bean.
		length += getNum(this.friendInfo);
		return length;
	}

	public override int getID()
	{
		return (int)NetProtocol.AddFriend;
	}
}
