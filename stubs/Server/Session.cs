// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// One client connection: its socket, a read thread, and who is logged in on it.
using System;
using System.Net.Sockets;
using System.Threading;

namespace ServerStandIn
{
    public class Session
    {
        public readonly int Id;
        public readonly bool IsAccess;           // true on the access port, false on the logic port
        public readonly Socket Socket;
        public int UserId;                       // 0 while nobody is logged in
        public string Phone = string.Empty;      // the phone named by CTL_LoginOrRegisterByPhoneMsg
        public bool IsBack;                      // CTL_UserIsGoBackMsg: the app is in the background

        private readonly GameServer _server;
        private readonly object _sendLock = new object();
        private int _seqNum;
        private Thread _thread;

        public Session(GameServer server, int id, Socket socket, bool isAccess)
        {
            _server = server;
            Id = id;
            Socket = socket;
            IsAccess = isAccess;
        }

        public bool IsLoggedIn { get { return UserId != 0; } }

        /// <summary>"10001" when logged in, "#3" otherwise.</summary>
        public string Who { get { return UserId != 0 ? UserId.ToString() : "#" + Id; } }

        public void Start()
        {
            _thread = new Thread(ReadLoop);
            _thread.IsBackground = true;
            _thread.Name = "session " + Id;
            _thread.Start();
        }

        /// <summary>Sends one message as a whole frame; false when the connection is gone.</summary>
        public bool Send(Message msg)
        {
            lock (_sendLock)
            {
                try
                {
                    Socket.Send(MessageMgr.Pack(msg, ++_seqNum));
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public void Close()
        {
            try { Socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            Socket.Close();
        }

        public void Join(int milliseconds)
        {
            Thread thread = _thread;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(milliseconds);
            }
        }

        private void ReadLoop()
        {
            try
            {
                byte[] body;
                while ((body = MessageMgr.ReadPack(Socket)) != null)
                {
                    _server.Receive(this, body);
                }
            }
            catch (Exception)
            {
                // the socket was closed (by the client or by Stop)
            }
            Close();
            _server.Closed(this);
        }
    }
}
