/*
 * Lets the user take a photo or pick one from the gallery, passing the stored use type and file
 * name to SDKManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPicPanel : MyBasePanel {
	private int _picUseType = 0;
	private string _picName = string.Empty;

	public override void InitPanelInfo () {
        base.InitPanelInfo();

		SetCoverPanel(true);
		HideMe();
	}

	/// <summary>
	/// 接受图片名
	/// </summary>
	/// <param name="picName">Pic name.</param>
	public void SetPicName(E_CAMERA_TYPE type,string picName){
		// Must be called after the panel is shown and before a button click; RealNamePanel does
		// this.
		_picName = picName;
		_picUseType = (int)type;
	}

    public override void OnPointerClick(CustomControl control)
    {
        base.OnPointerClick(control);

		if(control.name == "btnPai"){
			// The folder is relative: userID 42 gives /UserInfo/42/Pic, and SDKManager prepends
			// the persistent data path.
			BaseManager<SDKManager>.GetInstance().TakePhoto(_picUseType,"/UserInfo/"+BaseManager<UserMgr>.GetInstance().mainUserInfo.userID.ToString()+"/Pic",_picName);
		}else if(control.name == "btnXiangCe"){
			BaseManager<SDKManager>.GetInstance().OpenGallery(_picUseType,"/UserInfo/"+BaseManager<UserMgr>.GetInstance().mainUserInfo.userID.ToString()+"/Pic",_picName);
		}else if(control.name == "btnClose" || control.name == "btnClick"){
			HideMe();
		}
    }
}
