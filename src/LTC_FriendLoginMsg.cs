/// <summary>
/// 好友上下线
/// </summary>
public class LTC_FriendLoginMsg : Message
{
	public int friendID;
	/// <summary>
	/// FriendMgr copies this byte as-is into FriendInfo.online for the entry with this id.
	/// </summary>
	public byte online;

	public LTC_FriendLoginMsg(){}
	/// <summary>
	/// The int id comes first, then the status byte; reading uses the same order, and getBytesNum
	/// sums both fields.
	/// </summary>
	protected override int writing()
	{
		this.writeInt(this.friendID);
		this.writeByte(this.online);
		return base.writing();
	}

	protected override int reading()
	{
		this.friendID = this.readInt();
		this.online = this.readByte();
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		length += getNum(this.friendID);
		length += getNum(this.online);
		return length;
	}

	public override int getID()
	{
		return (int)NetProtocol.FriendLogin;
	}
}
