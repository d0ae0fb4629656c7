/*
 * Message from client to server that carries a validation code and a new password. Writing and
 * reading handle the two strings in the same order, code then password, and getBytesNum sums their
 * sizes through getNum.
 */
using CustomProtocol;

/// <summary>
///c -> s客户端改密码请求
///</summary >
public class CTL_ChangePasswordMsg : Message {
	public string validateCode = string.Empty;
	public string passWord = string.Empty;

	public CTL_ChangePasswordMsg() {
	}

	protected override int writing() {
		writeString(validateCode);
		writeString(passWord);
		return base.writing();
	}

	protected override int reading() {
		validateCode = readString();
		passWord = readString();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(validateCode);
		bytesNum += getNum(passWord);
		return bytesNum;
	}

	public override int getID() {
		return 134;
	}
}
