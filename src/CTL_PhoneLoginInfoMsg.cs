/*
 * Login message from client to server with a phone number, a password and a user ID. On the wire
 * the order is phone, password, then ID, which differs from the order the fields are declared in,
 * so writing and reading must keep that same order.
 */
using CustomProtocol;

/// <summary>
///c -> s手机直接登录
///</summary >
public class CTL_PhoneLoginInfoMsg : Message {
	public int userID;
	public string phoneNum = string.Empty;
	public string passWord = string.Empty;

	public CTL_PhoneLoginInfoMsg() {
	}

	protected override int writing() {
		writeString(phoneNum);
		writeString(passWord);
		writeInt(userID);
		return base.writing();
	}

	protected override int reading() {
		phoneNum = readString();
		passWord = readString();
		userID = readInt();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(phoneNum);
		bytesNum += getNum(passWord);
		bytesNum += getNum(userID);
		return bytesNum;
	}

	public override int getID() {
		return 179;
	}
}
