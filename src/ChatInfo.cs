/// <summary>
/// One chat message as carried on the wire: sendTime as a 64-bit integer, then msgContent, then the
/// msgTime byte. reading must consume the fields in the same order that writing emits them, and
/// getBytesNum adds the same three sizes.
/// </summary>
public class ChatInfo : Bean
{
    public long sendTime;
	public string msgContent = string.Empty;
	public byte msgTime;
	public ChatInfo()
	{
	}
	protected override int writing()
	{
		writeInt64(this.sendTime);
		writeString(this.msgContent);
		writeByte(this.msgTime);
		return base.writing();
	}
	protected override int reading()
	{
		this.sendTime = readInt64();
		this.msgContent = readString();
		this.msgTime = readByte();
		return base.reading();
	}
	public override int getBytesNum()
	{
		int num = 0;
		num += base.getNum(this.sendTime);
		num += base.getNum(this.msgContent);
		num += base.getNum(this.msgTime);
		return num;
	}
    
}
