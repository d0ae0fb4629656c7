/*
 * Request from client to server with no payload, sent from the register and change-password
 * panels. Only its ID carries meaning, and getBytesNum reports zero.
 */
using CustomProtocol;

/// <summary>
///c -> s客户端请求验证码
///</summary >
public class CTL_PleasePhoneValidateCodeMsg : Message {
	public CTL_PleasePhoneValidateCodeMsg() {
	}

	protected override int writing() {
		return base.writing();
	}

	protected override int reading() {
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		return bytesNum;
	}

	public override int getID() {
		return 120;
	}
}
