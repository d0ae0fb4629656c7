/// <summary>
/// Ftp任务信息, 完成后传给回调
/// </summary>
public class FtpTaskInfo
{
    //文件所属用户ID
    public int userID;

    //文件名(不带后缀)
    public string fileName = string.Empty;

    //true为图片, false为视频
    public bool isPic;

    //true为上传, false为下载
    public bool isUpload;

    //是否成功
    public bool isSuccess;

    //本地文件全路径
    public string savePath = string.Empty;

    //完成回调
    public CallBackFtpTask callBack;
}
