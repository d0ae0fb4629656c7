/*
 * Message from client to server that carries only a phone number. Writing, reading and getBytesNum
 * each handle that single string, and LoginMgr fills it from its stored phoneNum before sending.
 */
using CustomProtocol;

/// <summary>
///c -> s根据手机登录或者注册
///</summary >
public class CTL_LoginOrRegisterByPhoneMsg : Message {
	public string phoneNum = string.Empty;

	public CTL_LoginOrRegisterByPhoneMsg() {
	}

	protected override int writing() {
		writeString(phoneNum);
		return base.writing();
	}

	protected override int reading() {
		phoneNum = readString();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(phoneNum);
		return bytesNum;
	}

	public override int getID() {
		return 119;
	}
}
