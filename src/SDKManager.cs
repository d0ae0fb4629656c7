using UnityEngine;

public class SDKManager : BaseManager<SDKManager> {
	private AndroidJavaObject _javaObject;

	public SDKManager(){
		using (AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			_javaObject = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}

	public void SetIosPay(bool isIosPay){
		
	}

	public void RechargeIOS(int type){
		
	}

    public void AutoInstall(string url)
    {
        _javaObject.Call("AutoInstall", url);
    }

    public void ShareWebUrl(string url)
    {
        _javaObject.Call("ShareWebUrl", url);
    }

	/// <summary>
	/// 关闭插件
	/// </summary>
	public void DisconnectBackgroundSocket(){
		_javaObject.Call("stopBackgroundSocket");
	}

	/// <summary>
	/// 连接插件
	/// </summary>
	/// <param name="ip">Ip.</param>
	/// <param name="port">Port.</param>
	/// <param name="userID">User I.</param>
	public void ConnectBackgroundSocket(string ip,int port,int userID){
		_javaObject.Call("startBackgroundSocket",ip,port,userID);
	}

	/// <summary>
	/// 发消息
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SendBackgroundSocket(int id){
		
	}

	/// <summary>
	/// 显示或隐藏等待界面.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowOrHideWaitPanel(bool isShow,string title = "请稍等"){
		if(isShow){
			_javaObject.Call("ShowWaitPanel",title);
		}else{
			_javaObject.Call("HideWaitPanel");
		}
	}

	/// <summary>
	/// 显示对话框
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="content">Content.</param>
	/// <param name="sureBtnTxt">Sure button text.</param>
	public void ShowTwoBtnTips(string title,string content,string sureBtnTxt){
		_javaObject.Call("ShowTwoBtnTipDialog",title,content,sureBtnTxt);
	}

	public void ShowOneBtnTips(string title,string content,string sureBtnTxt){
		_javaObject.Call("ShowOneBtnTipDialog",title,content,sureBtnTxt);
	}

	/// <summary>
	/// 中央提示
	/// </summary>
	public void ShowCenterTips(string content){
		_javaObject.Call("ShowCenterTips",content);
	}

	public void BeginPush(string pushUrl,string roomID,string userName,bool isCall,bool isIncome){
		_javaObject.Call("BeginPush",pushUrl,roomID,userName,isCall,isIncome);
	}

	public void BeginPull(string pullUrl){
		_javaObject.Call("BeginPull",pullUrl);
	}

	/// <summary>
	/// 结束
	/// </summary>
	public void Dispose(){
		_javaObject.Call("DisposeChat");
	}

	/// <summary>
	/// 连接更新界面
	/// </summary>
	public void ConnectUpdateUI(){
		_javaObject.Call("ConnectUpdateUI");
	}

	/// <summary>
	/// 设置计时和价格
	/// </summary>
	/// <param name="chatTime">Chat time.</param>
	/// <param name="chatMoney">Chat money.</param>
	public void SetTimeAndMoney(string chatTime,string chatMoney){
		_javaObject.Call("SetTimeAndMoney",chatTime,chatMoney);
	}

	/// <summary>
	/// 设置礼物价格
	/// </summary>
	/// <param name="id">礼物ID.</param>
	/// <param name="giftMoney">礼物价格.</param>
	public void SetGiftMoney(int id,int giftMoney){
		_javaObject.Call("SetGiftMoney",id,giftMoney);
	}

	/// <summary>
	/// 头像
	/// </summary>
	/// <param name="path">Path.</param>
	public void SetHeadImg(string path){
		_javaObject.Call("SetHeadImg",path);
	}

	/// <summary>
	/// 拍摄照片
	/// </summary>
	/// <param name="useType">头像=0,图片=1,验证照=2,实名认证.</param>
	/// <param name="path">相对路径文件夹.</param>
	/// <param name="picName">图片名字.</param>
	public void TakePhoto(int useType, string path, string picName) {
		_javaObject.Call("TakePhoto",useType.ToString(),Application.persistentDataPath,path, picName);
	}

	/// <summary>
	/// 从相册拿照片
	/// </summary>
	/// <param name="useType">头像=0,图片=1,验证照=2,实名认证.</param>
	/// <param name="path">相对地址文件夹.</param>
	/// <param name="picName">Pic name.</param>
	public void OpenGallery(int useType, string path, string picName) {
		_javaObject.Call("OpenGallery",useType.ToString(),Application.persistentDataPath,path, picName);
	}

	/// <summary>
	/// 录视频
	/// </summary>
	/// <param name="useType">视频验证=3.</param>
	/// <param name="folderPath">文件夹地址.</param>
	/// <param name="fileName">保存名字.</param>
	public void RecorderVideo(int useType,string folderPath,string fileName){
        GlobalUtil.Log("视频路径:" + Application.persistentDataPath + folderPath + "/" + fileName);
		_javaObject.Call("RecorderVideo",useType.ToString(), folderPath, Application.persistentDataPath,fileName,ValidateCodeUtil.Number(4));
	}

	/// <summary>
	/// 播放视频
	/// </summary>
	/// <param name="path">Path.</param>
	public void PlayVideo(string path){
		_javaObject.Call("PlayVideo",path);
	}

	/// <summary>
	/// 启动webview
	/// </summary>
	/// <param name="url">Url.</param>
	public void StartOpenWebView(string url){
		_javaObject.Call("StartWebView",url,2,string.Empty);
	}
	/// <summary>
	/// 显示充值界面
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void ShowRechargePanel(bool isShow){
		this._javaObject.Call("ShowRechargePanel",isShow);
	}

	/// <summary>
	/// 开启新充值
	/// </summary>
	/// <param name="url">URL.</param>
	public void RechargeNew(string url,string orderID){
		_javaObject.Call("StartWebView",url,1,orderID);
	}

	/// <summary>
	/// 开启充值
	/// </summary>
	/// <param name="orderStr">Order string.</param>
	/// <param name="orderID">Order I.</param>
	public void Recharge(string orderStr,string orderID){
		_javaObject.Call("Recharge",orderStr,orderID);
	}
    /// <summary>
    /// 进行礼物配置
    /// </summary>
    /// <param name="infos"></param>
    public void SetGiftInfo(string infos)
    {
        _javaObject.Call("SetGiftInfo", infos);
    }

    /// <summary>
    /// 设置个人余额
    /// </summary>
    /// <param name="money"></param>
    public void SetGiftMyMoney(int money)
    {
        _javaObject.Call("SetMyMoney", money);
    }

    public void FuZhiJianQieBan(string info)
    {
        _javaObject.Call("FuZhiJianQieBan", info);
    }
    /// <summary>
    /// 是否显示小视频
    /// </summary>
    /// <param name="isHide"></param>
    public void ShowOrHideVideo(bool isHide)
    {
        _javaObject.Call("SetHideOther",isHide);
    }

	public void GoToSystemSettingPanel()
	{
		_javaObject.Call("GoToSystemSettingPanel");
	}
}
