/*
 * Downloads an installer package from the URL given by SetUrl and shows the download progress. It
 * saves the package under the persistent data path and hands the file to SDKManager.AutoInstall.
 * Clicking btnSure starts the DownFile coroutine and hides the tip image. A failed download shows
 * that tip again so the user can retry, and btnQuit quits the app.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;


public class AutoDownLoadPanel : MyBasePanel
{
	//下载进度
	private Slider _sliderDown;
	//进度文本
	private Text _txtPro;

	//地址
	private string _downUrl = string.Empty;

	public override void InitPanelInfo()
	{
        base.InitPanelInfo();

		_sliderDown = GetControl<Slider>("sliderDown");
		_txtPro = GetControl<Text>("txtPro");

        HideMe();
	}

	public override void ShowMe()
	{
		base.ShowMe();

		_txtPro.text = "0%";
		_sliderDown.value = 0;
	}

	public override void OnPointerClick(CustomControl control)
	{
		base.OnPointerClick(control);

        if (control.name == "btnSure")
        {
            // SetUrl must be called before this click, since _downUrl starts out empty.
            StartDownLoad(_downUrl);

			GetControl<Image>("ImageTip").gameObject.SetActive(false);
        }else if(control.name == "btnQuit"){
			Application.Quit();
		}
	}
	/// <summary>
	/// 设置下载URL
	/// </summary>
	/// <param name="url">URL.</param>
	public void SetUrl(string url){
		_downUrl = url;
	}

	/// <summary>
	/// 开始下载
	/// </summary>
	/// <param name="url">下载地址.</param>
	public void StartDownLoad(string url){
		StartCoroutine (DownFile (url));
	}

	/// <summary>
	/// 下载文件
	/// </summary>
	private IEnumerator DownFile(string url){
		WWW www = new WWW (url);
		// Polls once per frame (yield return 1 waits a frame) until the request is done.
		while(true){
			if (www.isDone) {
				if (www.error != null) {
					//下载失败 重新显示更新提示
					GetControl<Image>("ImageTip").gameObject.SetActive(true);
					break;
				}
				byte[] file =  www.bytes;

				string filePath = Application.persistentDataPath + "/XiaLiao.apk";

				FileInfo fileInfo = new FileInfo(filePath);

				// FileInfo.Create overwrites any earlier file at the same path.
				using (Stream stream = fileInfo.Create()) {
					stream.Write (file, 0, file.Length);
					stream.Close ();
					stream.Dispose ();
				}

				_sliderDown.value = 100;
				_txtPro.text = "100%";

				BaseManager<SDKManager>.GetInstance().AutoInstall (filePath);

				break;
			} else {
				// Progress runs from 0 to 1 and becomes a whole percent, so 0.456 shows as 46.
				_sliderDown.value = float.Parse ((www.progress * 100).ToString("0"));
				_txtPro.text = (www.progress * 100).ToString("0") + "%";
			}
			yield return 1;
		}
	}
}
