/*
 * Notice from the server with no payload. Its ID comes from NetProtocol.NextClientExit, and on
 * receipt LoginMgr forwards it to UserMgr.OtherClientLogin.
 */
using CustomProtocol;

/// <summary>
///s -> c异地登陆通知重新登录
///</summary >
public class LTC_OtherClientLoginMsg : Message {
	public LTC_OtherClientLoginMsg() {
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
		return (int)NetProtocol.NextClientExit;
	}
}
