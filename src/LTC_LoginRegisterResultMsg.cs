/*
 * Reply from the server to a login, registration or password change: a UserInfo bean followed by a
 * result byte, read in that order. LoginMgr switches on result and uses userInfo only on success.
 */
using CustomProtocol;

/// <summary>
///s -> c登陆返回的结果
///</summary >
public class LTC_LoginRegisterResultMsg : Message {
	public UserInfo userInfo;
	/// <summary>
	/// 1:成功
	/// 2:用户名存在
	/// 3：验证码错误
	/// 4：密码错误
	/// 5：注册失败
	/// 6:其它错误
	/// 7:修改密码失败
	/// 8:修改密码成功
	/// </summary>
	public byte result;

	public LTC_LoginRegisterResultMsg() {
	}

	protected override int writing() {
		writeBean(userInfo);
		writeByte(result);
		return base.writing();
	}

	protected override int reading() {
		// The as cast leaves userInfo null if the bean that was read is not a UserInfo.
		userInfo = readBean("UserInfo") as UserInfo;
		result = readByte();
		return base.reading();
	}

	public override int getBytesNum() {
		int bytesNum = 0;
		bytesNum += getNum(userInfo);
		bytesNum += getNum(result);
		return bytesNum;
	}

	public override int getID() {
		return (int)NetProtocol.LoginRegisterResult;
	}
}
