/*
 * Message from client to server that pairs a user ID with a push code string, written as the int
 * first and the string second. LoginMgr sends it with the main user's ID and Main.DEVICE_TOKEN.
 */
using CustomProtocol;

/// <summary>
///c -> s客户端发送的推送码
///</summary >
public class CTL_UserPostCodeMsg : Message {
	public int userID;
	public string userCode = string.Empty;

	public CTL_UserPostCodeMsg() {
	}

	protected override int writing() {
		writeInt(userID);
		writeString(userCode);
		return base.writing();
	}

	protected override int reading() {
		userID = readInt();
		userCode = readString();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(userID);
		bytesNum += getNum(userCode);
		return bytesNum;
	}

	public override int getID() {
		return 454;
	}
}
