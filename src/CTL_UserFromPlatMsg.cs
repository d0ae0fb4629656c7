/*
 * Message from client to server that carries a platform byte and an account string, written byte
 * first and string second. LoginMgr fills platType by casting Main.PLATFORM_ID to byte.
 */
using CustomProtocol;

/// <summary>
///c -> s账户来源
///</summary >
public class CTL_UserFromPlatMsg : Message {
	public byte platType;
	public string account = string.Empty;

	public CTL_UserFromPlatMsg() {
	}

	protected override int writing() {
		writeByte(platType);
		writeString(account);
		return base.writing();
	}

	protected override int reading() {
		platType = readByte();
		account = readString();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(platType);
		bytesNum += getNum(account);
		return bytesNum;
	}

	public override int getID() {
		return 453;
	}
}
