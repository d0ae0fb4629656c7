/*
 * Message from the server with no payload. On receipt LoginMgr hides LoginPanel and shows
 * RegisterPanel, so the phone number already entered becomes the one to register.
 */
using CustomProtocol;

/// <summary>
///s -> cs通知客户端手机号还未注册需要注册
///</summary >
public class LTC_SetRegisterInfoMsg : Message {
	public LTC_SetRegisterInfoMsg() {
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
		return (int)NetProtocol.SetRegisterInfo;
	}
}
