/// <summary>
/// Wire form of a friend-type update: an int id followed by one type byte, written and read in that
/// order. getBytesNum sums both fields, and the id is taken from NetProtocol.UpdateFriendType.
/// </summary>
public class LTC_UpdateFriendTypeMsg : Message
{
	public int friendID;
	public byte friendType;

	public LTC_UpdateFriendTypeMsg(){}
	protected override int writing()
	{
		this.writeInt(this.friendID);
		this.writeByte(this.friendType);
		return base.writing();
	}

	protected override int reading()
	{
		this.friendID = this.readInt();
		this.friendType = this.readByte();
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		length += getNum(this.friendID);
		length += getNum(this.friendType);
		return length;
	}

	public override int getID()
	{
		return (int)NetProtocol.UpdateFriendType;
	}
}
