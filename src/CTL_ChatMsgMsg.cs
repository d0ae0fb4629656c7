/// <summary>
/// Client chat-message request with protocol ID 286. writing and reading handle userID, msgContent
/// and voiceTime in the same order, and getBytesNum adds up their sizes through getNum.
/// ChatMgr.SendCTL_ChatMsg fills only userID and msgContent, so voiceTime stays 0.
/// </summary>
public class CTL_ChatMsgMsg : Message
{
	public int userID;
	public string msgContent = string.Empty;
	public byte voiceTime;
	public CTL_ChatMsgMsg()
	{
	}
	protected override int writing()
	{
		this.writeInt(this.userID);
		this.writeString(this.msgContent);
		this.writeByte(this.voiceTime);
		return base.writing();
	}
	protected override int reading()
	{
		this.userID = this.readInt();
		this.msgContent = this.readString();
		this.voiceTime = this.readByte();
		return base.reading();
	}
	public override int getBytesNum()
	{
		int num = 0;
		num += base.getNum(this.userID);
		num += base.getNum(this.msgContent);
		num += base.getNum(this.voiceTime);
		return num;
	}
    public override int getID()
    {
		return 286;
    }
}
