/*
 * Message from the server that carries one user ID. LoginMgr stores the ID and switches LoginPanel
 * to its password step, and the stored ID is later sent back in the phone login message.
 */
using CustomProtocol;

/// <summary>
///s -> c设置登录信息
///</summary >
public class LTC_SetLoginInfoMsg : Message {
	public int userID;

	public LTC_SetLoginInfoMsg() {
	}

	protected override int writing() {
		writeInt(userID);
		return base.writing();
	}

	protected override int reading() {
		userID = readInt();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(userID);
		return bytesNum;
	}

	public override int getID() {
		return (int)NetProtocol.GetLoginEmail;
	}
}
