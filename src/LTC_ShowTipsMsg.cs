/*
 * Carries a server tip: its text and a type byte that TipsMgr uses to choose how to show it.
 */
using System.Net.Sockets;

public class LTC_ShowTipsMsg : Message
{
    public byte type = 0;//1正常提示 2充值提示
    public string content = string.Empty;

    protected override int writing()
    {
        // reading must keep the same order, string then byte, or the fields misalign.
        writeString(content);
        writeByte(type);
        return base.writing();
    }

    protected override int reading()
    {
        content = readString();
        type = readByte();
        return base.reading();
    }

    public override int getBytesNum()
    {
        int total = 0;
        total += getNum(content);
        total += getNum(type);
        return total;
    }

    public override int getID()
    {
        return (int)NetProtocol.ShowTips;
    }

}
