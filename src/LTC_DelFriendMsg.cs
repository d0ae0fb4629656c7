/// <summary>
/// 删除好友消息
/// </summary>
public class LTC_DelFriendMsg : Message
{
	public int friendID;

	public LTC_DelFriendMsg(){}
	protected override int writing()
	{
		// A single int id, written and read at the same position; getBytesNum counts just that
		// field.
		this.writeInt(this.friendID);
		return base.writing();
	}

	protected override int reading()
	{
		this.friendID = this.readInt();
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		length += getNum(this.friendID);
		return length;
	}

	public override int getID()
	{
		// The id comes from NetProtocol rather than a literal.
		return (int)NetProtocol.DelFriend;
	}
}
