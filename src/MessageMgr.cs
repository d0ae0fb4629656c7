/*
 * Owns the TCP connection and the packet format. Initializer connects on a new background thread.
 * On success that thread posts SERVER_CONNECT_SUCCESS through EventCenter, then loops reading
 * packets, parsing each with MessagePool and dispatching it under its numeric ID. On the main
 * thread, OnConnectSuccess either asks the access server for a logic server or starts the
 * heartbeat. OnMessage runs the Handler for the ID. A packet is a 20-byte CRYPTION header, a
 * 4-byte message ID and the body. ReConnect uses the address stored by SetLogicSer.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// 网络消息管理器, 先连接入服务器取得逻辑服务器地址, 再连接逻辑服务器
/// 收到的消息在网络线程解析, 通过 EventCenter 交给主线程的 Handler 处理
/// </summary>
public class MessageMgr : BaseManager<MessageMgr>
{
    //包头长度 CRYPTION
    private const int HEAD_LEN = 20;

    //接入服务器的地址, 来自 Resources/Config/ServerList.txt
    public static string ServerListIP = string.Empty;

    private MessagePool _messagePool = new MessagePool();

    private Socket _socket;

    //是否连接的是接入服务器
    private bool _isAccess;

    //发送的包序号
    private int _seqNum;

    private string _logicIP = string.Empty;

    private int _logicPort;

    public MessageMgr()
    {
        //每个消息号注册一个事件, 在主线程处理
        foreach (NetProtocol id in Enum.GetValues(typeof(NetProtocol)))
        {
            // The key is the decimal ID string, the same one Receive dispatches; IDs outside
            // NetProtocol are parsed but then dropped by EventCenter.
            EventCenter.GetInstance().AddEventListener(((uint)id).ToString(), this, OnMessage);
        }
        EventCenter.GetInstance().AddEventListener(GameEventType.SERVER_CONNECT_SUCCESS, this, OnConnectSuccess);
        EventCenter.GetInstance().AddEventListener(GameEventType.SERVER_CONNECT_FAIL, this, OnConnectFail);
    }

    /// <summary>
    /// 连接服务器, isAccess 为 true 时连接配置里的接入服务器
    /// </summary>
    public void Initializer(string ip, int port, bool isAccess)
    {
        if (isAccess)
        {
            TextAsset config = Resources.Load<TextAsset>("Config/ServerList");
            // The config holds host:port, so h:8000 gives host h and port 8000; the host is
            // resolved through DNSHelper before IPAddress.Parse.
            string[] strs = config.text.Trim().Split(':');
            ServerListIP = strs[0];
            ip = DNSHelper.GetHostIp(ServerListIP);
            port = int.Parse(strs[1]);
        }

        _isAccess = isAccess;
        // Sequence numbers restart per connection; Send pre-increments, so the first packet
        // carries 1.
        _seqNum = 0;
        IPAddress address = IPAddress.Parse(ip);
        Socket socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        // _socket always holds the newest socket, and OnConnectSuccess compares against it to
        // ignore older connections.
        _socket = socket;
        // Connect blocks, so it runs off the main thread, and the same thread then becomes the
        // receive loop.
        Thread thread = new Thread(() => Connect(socket, address, port));
        thread.IsBackground = true;
        thread.Start();
    }

    public void SetLogicSer(string ip, int port)
    {
        _logicIP = ip;
        _logicPort = port;
    }

    /// <summary>
    /// 断线重连逻辑服务器
    /// </summary>
    public void ReConnect()
    {
        // Closing the old socket makes its blocked Receive fail, so that thread ends.
        Disconnect();
        Initializer(_logicIP, _logicPort, false);
    }

    public bool IsConnected()
    {
        // Connected reflects only the last I/O, so a silently dropped link can still read true.
        return _socket != null && _socket.Connected;
    }

    public void Disconnect()
    {
        if (_socket != null)
        {
            _socket.Close();
            _socket = null;
        }
    }

    public void Quit()
    {
        Disconnect();
    }

    public void Send(Message msg)
    {
        // A local copy keeps a concurrent Disconnect from nulling the reference between the check
        // and the send.
        Socket socket = _socket;
        if (socket == null || !socket.Connected)
        {
            // Messages sent while disconnected are dropped, not queued.
            GlobalUtil.Log("未连接服务器, 丢弃消息:" + msg.getID());
            return;
        }

        byte[] datas = Pack(msg, ++_seqNum);
        try
        {
            socket.Send(datas);
        }
        catch (Exception e)
        {
            GlobalUtil.LogError("发送失败:" + e.Message);
        }
    }

    /// <summary>
    /// 打包: CRYPTION 包头 + 消息号 + 消息体
    /// </summary>
    public static byte[] Pack(Message msg, int seqNum)
    {
        // Example: a 12-byte body gives 20 + 4 + 12 = 36 bytes; getBytesNum must match what write
        // produces.
        byte[] datas = new byte[HEAD_LEN + 4 + msg.getBytesNum()];
        int index = HEAD_LEN;
        ByteUtil.Push(msg.getID(), datas, ref index);
        msg.write(datas, index);

        // The length and CRC cover the ID plus the body, not the header: 16 bytes in the example.
        int bodyLen = datas.Length - HEAD_LEN;
        byte[] body = new byte[bodyLen];
        Array.Copy(datas, HEAD_LEN, body, 0, bodyLen);
        CRYPTION head = new CRYPTION();
        head.crc32 = CRC.GetCrc32(body, (uint)bodyLen);
        head.dnphdr.seqnum = seqNum;
        head.dnphdr.paclen = bodyLen;
        // The header goes into the 20 reserved bytes last, once the CRC is known.
        head.ToBytes().CopyTo(datas, 0);
        return datas;
    }

    /// <summary>
    /// 读一个包, 返回消息号 + 消息体, 连接断开时返回 null
    /// </summary>
    public static byte[] ReadPack(Socket socket)
    {
        byte[] headBytes = new byte[HEAD_LEN];
        if (!ReadFull(socket, headBytes))
        {
            return null;
        }
        // Only paclen decides how many bytes follow; the returned body starts with the message ID.
        CRYPTION head = CRYPTION.GetValueByBytes(headBytes, 0);
        byte[] body = new byte[head.dnphdr.paclen];
        return ReadFull(socket, body) ? body : null;
    }

    private void Connect(Socket socket, IPAddress address, int port)
    {
        try
        {
            socket.Connect(address, port);
        }
        catch (Exception e)
        {
            // Failure goes through EventCenter so that it is handled on the main thread.
            EventCenter.GetInstance().DispatchEvent(GameEventType.SERVER_CONNECT_FAIL, e.Message);
            return;
        }
        // The socket is the payload so OnConnectSuccess can tell whether it is still the current
        // connection.
        EventCenter.GetInstance().DispatchEvent(GameEventType.SERVER_CONNECT_SUCCESS, socket);
        Receive(socket);
    }

    /// <summary>
    /// 网络线程收包, 直到连接断开
    /// </summary>
    private void Receive(Socket socket)
    {
        try
        {
            byte[] body;
            while ((body = ReadPack(socket)) != null)
            {
                int index = 0;
                // The first 4 bytes are the ID, and the message reads from index 4.
                uint id = (uint)ByteUtil.GetInt32(body, ref index);
                Message msg = _messagePool.getMessage(id);
                if (msg == null)
                {
                    GlobalUtil.Log("未注册的消息:" + id);
                    continue;
                }
                // Parsing happens on this network thread; only handling moves to the main thread.
                msg.read(body, index);
                EventCenter.GetInstance().DispatchEvent(id.ToString(), msg);
            }
        }
        catch (Exception e)
        {
            // Any exception, including one from a closed socket or a malformed message, ends the
            // loop.
            GlobalUtil.Log("连接断开:" + e.Message);
        }
        // This closes this connection's socket, which may no longer be _socket.
        socket.Close();
    }

    private static bool ReadFull(Socket socket, byte[] buf)
    {
        int offset = 0;
        while (offset < buf.Length)
        {
            // Receive may return fewer bytes than asked, so the loop continues; 0 means the peer
            // closed.
            int num = socket.Receive(buf, offset, buf.Length - offset, SocketFlags.None);
            if (num <= 0)
            {
                return false;
            }
            offset += num;
        }
        return true;
    }

    private void OnConnectSuccess(EventInfo info)
    {
        // Success from a socket already replaced by ReConnect or Disconnect is ignored.
        if (info.data != _socket)
        {
            return;
        }

        if (_isAccess)
        {
            // An access connection asks for the logic server next; a logic connection starts the
            // heartbeat.
            BaseManager<ServerChoiceMgr>.GetInstance().SendNewCTA_GetLogicServerInfoMsg();
        }
        else
        {
            BaseManager<UserMgr>.GetInstance().StartHeartBeat();
        }
    }

    private void OnConnectFail(EventInfo info)
    {
        Debug.LogError("连接服务器失败:" + info.data);
    }

    /// <summary>
    /// 主线程处理消息
    /// </summary>
    private void OnMessage(EventInfo info)
    {
        Message msg = info.data as Message;
        // Messages whose ID has no handler are dropped.
        Handler handler = _messagePool.getHandler((uint)msg.getID());
        if (handler == null)
        {
            return;
        }
        handler.message = msg;
        try
        {
            // Catching here keeps one failing handler from aborting EventCenter's delivery loop
            // for the other queued events.
            handler.action();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
}
