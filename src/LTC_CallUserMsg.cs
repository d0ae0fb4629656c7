/*
 * Message describing a call peer: name, head, room ID and push URL strings, the user ID, and the
 * isCall and isIncome flags. The wire order differs from the declaration order: all four strings
 * come first, then the int, then the two bools, and writing, reading and getBytesNum each follow
 * that wire order.
 */
using UnityEngine;

public class LTC_CallUserMsg : Message {
    public int userID = 0;
    public string userName = string.Empty;
    public string userHead = string.Empty;
    /// <summary>
    /// true打电话，false退电话
    /// </summary>
    public bool isCall = false;
    /// <summary>
    /// true为主动打进来的
    /// </summary>
    public bool isIncome = false;
    public string roomID = string.Empty;
    public string pushUrl = string.Empty;
    protected override int writing()
    {
        writeString(userName);
        writeString(userHead);
        writeString(roomID);
        writeString(pushUrl);
        // userID is declared first but written after the strings, so moving this line would change
        // the layout that reading expects.
        writeInt(userID);
        writeBool(isCall);
        writeBool(isIncome);
        return base.writing();
    }
    protected override int reading()
    {
        userName = readString();
        userHead = readString();
        roomID = readString();
        pushUrl = readString();
        userID = readInt();
        isCall = readBool();
        isIncome = readBool();
        return base.reading();
    }
    public override int getBytesNum()
    {
        int num = 0;
        num += getNum(userName);
        num += getNum(userHead);
        num += getNum(roomID);
        num += getNum(pushUrl);
        num += getNum(userID);
        num += getNum(isCall);
        num += getNum(isIncome);
        return num;
    }
    public override int getID()
    {
        return (int)NetProtocol.CallUser;
    }
}
