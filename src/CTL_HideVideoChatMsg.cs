/*
 * Message carrying an isHide flag and a room ID, in that order: writing and reading follow this
 * bool-then-string layout before calling the base class, and getBytesNum sums getNum for both.
 */
using UnityEngine;

public class CTL_HideVideoChatMsg : Message {
    public bool isHide;
	public string roomID = string.Empty;
    protected override int writing()
    {
        writeBool(isHide);
		writeString(roomID);
        return base.writing();
    }
    protected override int reading()
    {
        isHide = readBool();
		roomID = readString();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(isHide);
		num += getNum(roomID);
        return num;
    }
    public override int getID()
    {
        return 462;
    }
}
