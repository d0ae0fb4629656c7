/// <summary>
/// 申请添加好友
/// </summary>
public class CTL_RequestAddFriendMsg : Message
{
	/// <summary>
	/// Spelled friendId here, unlike friendID in the sibling messages.
	/// </summary>
	public int friendId;

	public CTL_RequestAddFriendMsg(){}
	protected override int writing()
	{
		this.writeInt(this.friendId);
		return base.writing();
	}

	protected override int reading()
	{
		this.friendId = this.readInt();
		return base.reading();
	}

	/// <summary>
	/// Size is the sum of getNum over each field in write order, here just the one int.
	/// </summary>
	public override int getBytesNum()
	{
		int length = 0;
		length += getNum(this.friendId);
		return length;
	}

	public override int getID()
	{
		return 328;
	}
}
