/*
 * Runs FTP uploads and downloads of user pictures and videos on one background thread, one task at
 * a time in the order added. The Add methods build an FtpTaskInfo with its local path and queue it
 * in _waitTasks. The worker sets isSuccess and moves the task to _overTasks. Update, called each
 * frame by GlobalMonoMgr, hands finished tasks to their callbacks on the main thread. Each request
 * reads the host and credentials when it is created, so SetFtpInfo must run before the work
 * starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;

#pragma warning disable SYSLIB0014 //FtpWebRequest 已过时

/// <summary>
/// Ftp上传下载, 一个线程依次处理任务, 回调在主线程
/// 本地文件: persistentDataPath/UserInfo/用户ID/Pic/文件名.jpg (视频在 Video/文件名.mp4)
/// 服务器文件: /用户ID/文件名.jpg (视频为 .mp4)
/// </summary>
public class FtpMgr : BaseManager<FtpMgr>
{
    private string _ftpIP = string.Empty;
    private string _userName = string.Empty;
    private string _password = string.Empty;

    /// <summary>
    /// The worker waits on this queue with Monitor.Wait, and producers Pulse it, both holding its
    /// lock.
    /// </summary>
    private Queue<FtpTaskInfo> _waitTasks = new Queue<FtpTaskInfo>();
    /// <summary>
    /// The worker fills this queue and Update empties it, each under its own lock on the queue.
    /// </summary>
    private Queue<FtpTaskInfo> _overTasks = new Queue<FtpTaskInfo>();
    private Thread _thread;
    /// <summary>
    /// This holds the latest request, so Quit can abort it from another thread.
    /// </summary>
    private FtpWebRequest _nowRequest;
    private bool _isQuit;

    public FtpMgr()
    {
        BaseManager<GlobalMonoMgr>.GetInstance().AddUpdateListener(Update);
        // The worker starts with the singleton; IsBackground lets the process exit even if Quit is
        // never called.
        _thread = new Thread(WorkThread);
        _thread.IsBackground = true;
        _thread.Start();
    }

    /// <summary>
    /// 设置Ftp服务器, ip 为 "host" 或 "host:port"
    /// </summary>
    public void SetFtpInfo(string ip, string userName, string password)
    {
        _ftpIP = ip;
        _userName = userName;
        _password = password;
    }

    /// <summary>
    /// 上传本地文件
    /// </summary>
    /// <param name="isPic">true图片, false视频</param>
    public void AddUploadTask(int userID, string fileName, bool isPic, CallBackFtpTask callBack)
    {
        AddTask(userID, fileName, isPic, true, callBack);
    }

    /// <summary>
    /// 下载文件, 本地已有则直接返回
    /// </summary>
    /// <param name="isPic">true图片, false视频</param>
    public void AddDownloadTask(int userID, string remotePath, CallBackFtpTask callBack, bool isPic)
    {
        AddTask(userID, remotePath, isPic, false, callBack);
    }

    /// <summary>
    /// 退出时结束线程
    /// </summary>
    public void Quit()
    {
        lock (_waitTasks)
        {
            // The flag is set under the lock the worker waits on, so it sees the flag when woken;
            // queued tasks are dropped without callbacks.
            _isQuit = true;
            _waitTasks.Clear();
            Monitor.Pulse(_waitTasks);
        }
        FtpWebRequest request = _nowRequest;
        if (request != null)
        {
            // Aborting makes the worker's blocking FTP call throw, so Join does not wait out a
            // slow transfer.
            request.Abort();
        }
        // This blocks the caller until the worker has returned.
        _thread.Join();
    }

    private void AddTask(int userID, string fileName, bool isPic, bool isUpload, CallBackFtpTask callBack)
    {
        FtpTaskInfo task = new FtpTaskInfo();
        task.userID = userID;
        task.fileName = fileName;
        task.isPic = isPic;
        task.isUpload = isUpload;
        task.callBack = callBack;
        // For downloads the remotePath argument is used as the bare file name on both sides; the
        // path ends in the folder name, then fileName plus the picture or video suffix.
        task.savePath = Application.persistentDataPath + UrlUtil.USER_INFO + userID + (isPic ? UrlUtil.S_PIC_PATH : UrlUtil.S_VIDEO_PATH) + fileName + GetSuffix(task);
        lock (_waitTasks)
        {
            _waitTasks.Enqueue(task);
            // If the worker is busy, the task is picked up on its next loop.
            Monitor.Pulse(_waitTasks);
        }
    }

    //主线程回调完成的任务
    private void Update()
    {
        // Every finished task is drained this frame; the lock is released before each callback, so
        // callbacks may queue new tasks.
        while (true)
        {
            FtpTaskInfo task;
            lock (_overTasks)
            {
                if (_overTasks.Count == 0)
                {
                    return;
                }
                task = _overTasks.Dequeue();
            }
            if (task.callBack != null)
            {
                task.callBack(task);
            }
        }
    }

    private void WorkThread()
    {
        while (true)
        {
            FtpTaskInfo task;
            lock (_waitTasks)
            {
                // Quit is checked before dequeuing, so no new task starts after Quit.
                while (_waitTasks.Count == 0 && !_isQuit)
                {
                    Monitor.Wait(_waitTasks);
                }
                if (_isQuit)
                {
                    return;
                }
                task = _waitTasks.Dequeue();
            }
            // The transfer runs outside the lock, so adding tasks never waits on network I/O.
            task.isSuccess = task.isUpload ? Upload(task) : Download(task);
            lock (_overTasks)
            {
                _overTasks.Enqueue(task);
            }
        }
    }

    private bool Upload(FtpTaskInfo task)
    {
        try
        {
            // A missing local file fails the task before any connection is made.
            byte[] data = File.ReadAllBytes(task.savePath);
            //创建用户文件夹, 已存在时服务器返回错误
            try
            {
                // Every WebException is swallowed here, so connection problems show up only at the
                // upload step.
                CreateRequest("/" + task.userID, WebRequestMethods.Ftp.MakeDirectory).GetResponse().Close();
            }
            catch (WebException)
            {
            }
            FtpWebRequest request = CreateRequest(GetRemotePath(task), WebRequestMethods.Ftp.UploadFile);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            // The upload counts as done only once the server's final response arrives.
            request.GetResponse().Close();
            return true;
        }
        catch (Exception e)
        {
            GlobalUtil.Log("Ftp上传失败:" + task.savePath + " " + e.Message);
            return false;
        }
    }

    private bool Download(FtpTaskInfo task)
    {
        // An existing local file counts as success without network access, so a changed remote
        // file with the same name is not fetched again.
        if (File.Exists(task.savePath))
        {
            return true;
        }
        try
        {
            // The file is buffered in memory and written only after the transfer completes, so a
            // failed transfer creates no local file.
            MemoryStream data = new MemoryStream();
            using (WebResponse response = CreateRequest(GetRemotePath(task), WebRequestMethods.Ftp.DownloadFile).GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                stream.CopyTo(data);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(task.savePath));
            File.WriteAllBytes(task.savePath, data.ToArray());
            return true;
        }
        catch (Exception e)
        {
            GlobalUtil.Log("Ftp下载失败:" + task.savePath + " " + e.Message);
            return false;
        }
    }

    private FtpWebRequest CreateRequest(string path, string method)
    {
        // _ftpIP is the host or host:port from SetFtpInfo and path starts with a slash, so no
        // separator is added.
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + _ftpIP + path);
        request.Method = method;
        request.Credentials = new NetworkCredential(_userName, _password);
        request.UseBinary = true;
        // Without keep-alive each request opens and logs into its own connection.
        request.KeepAlive = false;
        _nowRequest = request;
        return request;
    }

    private string GetRemotePath(FtpTaskInfo task)
    {
        // Example: user 42 and name a give /42/a followed by the picture or video suffix.
        return "/" + task.userID + "/" + task.fileName + GetSuffix(task);
    }

    private string GetSuffix(FtpTaskInfo task)
    {
        return task.isPic ? UrlUtil.S_JPEG : UrlUtil.S_MP4;
    }
}
