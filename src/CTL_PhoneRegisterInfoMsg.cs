/*
 * Registration message from client to server. LoginMgr sends it with its stored phone number plus
 * the password, validation code and sex byte from RegisterPanel. The fields travel as phone,
 * password, code, then the sex byte last, so writing and reading must stay in that matching order.
 */
using CustomProtocol;

/// <summary>
///c -> s手机号码注册信息
///</summary >
public class CTL_PhoneRegisterInfoMsg : Message {
	public byte sexy;			//性别
	public string phoneNum = string.Empty;			//手机账户
	public string passWord = string.Empty;			//密码
	public string ValidateCode = string.Empty;			//验证码

	public CTL_PhoneRegisterInfoMsg() {
	}

	protected override int writing() {
		writeString(phoneNum);
		writeString(passWord);
		writeString(ValidateCode);
		writeByte(sexy);
		return base.writing();
	}

	protected override int reading() {
		phoneNum = readString();
		passWord = readString();
		ValidateCode = readString();
		sexy = readByte();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(phoneNum);
		bytesNum += getNum(passWord);
		bytesNum += getNum(ValidateCode);
		bytesNum += getNum(sexy);
		return bytesNum;
	}

	public override int getID() {
		return 121;
	}
}
