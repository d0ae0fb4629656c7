/// <summary>
/// 获取好友列表
/// </summary>
public class CTL_RequestFriendListMsg : Message
{
	/// <summary>
	/// Carries no fields: writing and reading only defer to the base class, and the body size is
	/// zero.
	/// </summary>
	public CTL_RequestFriendListMsg(){}
	protected override int writing()
	{
		return base.writing();
	}

	protected override int reading()
	{
		return base.reading();
	}

	public override int getBytesNum()
	{
		int length = 0;
		return length;
	}

	public override int getID()
	{
		return 326;
	}
}
