/// <summary>
/// 确认添加好友
/// </summary>
public class CTL_CheckAddFriendMsg : Message
{
	public int friendID;
	/// <summary>
	/// FriendMgr stores 1 here to accept and 0 to reject.
	/// </summary>
	public byte isAgree;

	public CTL_CheckAddFriendMsg(){}
	/// <summary>
	/// The int id is written before the byte, and reading must keep the same order; getBytesNum
	/// sums the same two fields.
	/// </summary>
	protected override int writing()
	{
		this.writeInt(this.friendID);
		this.writeByte(this.isAgree);
		return base.writing();
	}

	protected override int reading()
	{
		this.friendID = this.readInt();
		this.isAgree = this.readByte();
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		length += getNum(this.friendID);
		length += getNum(this.isAgree);
		return length;
	}

	public override int getID()
	{
		return 329;
	}
}
