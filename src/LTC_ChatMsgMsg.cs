/// <summary>
/// Incoming chat-message packet whose only field is an OffLineChatInfo bean, written and read with
/// writeBean and readBean. Its size is the size of that bean, and its ID comes from
/// NetProtocol.ChatMsg.
/// </summary>
public class LTC_ChatMsgMsg : Message
{
	public OffLineChatInfo chatifo = new OffLineChatInfo();
	public LTC_ChatMsgMsg()
	{
	}
	protected override int writing()
	{
		this.writeBean(this.chatifo);
		return base.writing();
	}
	protected override int reading()
	{
		this.chatifo = (this.readBean("OffLineChatInfo") as OffLineChatInfo);
		return base.reading();
	}
	public override int getBytesNum()
	{
		int num = 0;
		num += this.chatifo.getBytesNum();
		return num;
	}
    public override int getID()
    {
		return (int)NetProtocol.ChatMsg;
    }
}
