/*
 * Delegate types shared by the program: an event-center handler taking EventInfo, plus callbacks
 * taking nothing, an object, an int, a bool, a string, socket async args, a texture, or an
 * FtpTaskInfo.
 */
using UnityEngine;
using System.Net.Sockets;

public delegate void EventCenterFunction(EventInfo info);

public delegate void CallBack();

public delegate void CallBackObj(object obj);

public delegate void CallBackInt(int i);

public delegate void CallBackBool(bool b);

public delegate void CallBackString(string s);

public delegate void CallBackSocketSocketAsyn(SocketAsyncEventArgs e);

public delegate void CallBackTexture(Texture2D tex);

public delegate void CallBackFtpTask(FtpTaskInfo taskInfo);
