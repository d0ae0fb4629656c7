/// <summary>
/// Request with no body and protocol ID 288, sent by ChatMgr.SendCTL_RequestOffLineMsg; it writes
/// and reads no fields and reports a size of 0.
/// </summary>
public class CTL_RequestOffLineMsgMsg : Message
{
	public CTL_RequestOffLineMsgMsg()
	{
	}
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
		int num = 0;
		return num;
	}
    public override int getID()
    {
		return 288;
    }
}
