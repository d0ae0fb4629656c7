/*
 * Message from client to server with no payload. The writing and reading methods only defer to the
 * base class, and getBytesNum reports zero, so the fixed ID alone identifies it.
 */
using CustomProtocol;

/// <summary>
///c -> s用户取消登录
///</summary >
public class CTL_CancelLoginMsg : Message {
	public CTL_CancelLoginMsg() {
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
		return 136;
	}
}
