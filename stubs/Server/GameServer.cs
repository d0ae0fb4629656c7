// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Access server on Port, logic server on Port+1, FTP on Port+2, HTTP on Port+3, all on 127.0.0.1;
// everything in memory. The project's own message classes and framing (MessageMgr.Pack/ReadPack)
// are reused. Requests are answered by handlers registered per message id; the logic is split
// by area into the partial files GameServer.<Area>.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ServerStandIn
{
    public partial class GameServer
    {
        public const string Host = "127.0.0.1";
        public const int SystemUserId = 1;        // user 1 sends the system notices
        public const int FirstUserId = 10001;

        public readonly int Port;                 // access server
        public readonly int LogicPort;
        public readonly int FtpPort;
        public readonly int HttpPort;
        public readonly string Version;           // what ATC_LogicServerInfoMsg reports ("1.1.5" = no forced update)
        public readonly bool Maintenance;         // logic address "" = maintenance
        public readonly string FilesDir;          // the folder FTP serves

        // ---- state; lock Sync around every use ----
        public readonly object Sync = new object();
        public readonly Dictionary<string, Account> AccountsByPhone = new Dictionary<string, Account>();
        public readonly Dictionary<int, Account> AccountsById = new Dictionary<int, Account>();
        public int NextUserId = FirstUserId;
        public readonly List<Session> Sessions = new List<Session>();            // every open connection
        public readonly Dictionary<int, Session> Online = new Dictionary<int, Session>(); // user id -> its logged-in session
        public readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>(); // phone -> last code sent
        public readonly List<string> Received = new List<string>();              // names of the requests received, in order
        public readonly List<GiftInfo> Gifts = new List<GiftInfo>();             // the gift table (id, name, price)
        public byte[] UpdatePackage;                                             // served as GET /update.apk (null: 404)

        /// <summary>Where the server prints (requests, SMS codes, events). Console by default.</summary>
        public Action<string> Output = Console.WriteLine;

        public bool IsRunning { get; private set; }

        private readonly Dictionary<int, Type> _messageTypes = new Dictionary<int, Type>();
        private readonly Dictionary<int, Action<Session, Message>> _handlers = new Dictionary<int, Action<Session, Message>>();
        private readonly Random _random = new Random();
        private TcpListener _accessListener;
        private TcpListener _logicListener;
        private Thread _accessThread;
        private Thread _logicThread;
        private int _nextSessionId;

        public GameServer(int port, string version = "1.1.5", bool maintenance = false, string filesDir = null)
        {
            Port = port;
            LogicPort = port + 1;
            FtpPort = port + 2;
            HttpPort = port + 3;
            Version = version;
            Maintenance = maintenance;
            FilesDir = filesDir ?? Directory.CreateTempSubdirectory("videochat-ftp-").FullName;
            Directory.CreateDirectory(FilesDir);
            UpdatePackage = Encoding.ASCII.GetBytes("PK\u0003\u0004 update package of the video chat app, version " + version + "\n");

            // every Message subclass of the scripts' assembly, by its id
            foreach (Type type in typeof(Message).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(Message)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    Message msg = (Message)Activator.CreateInstance(type);
                    _messageTypes[msg.getID()] = type;
                }
            }

            AccountsById[SystemUserId] = new Account { UserId = SystemUserId, Name = "系统消息" };
            RegisterAccount();
            RegisterProfile();
            RegisterCall();
            RegisterChat();
            RegisterFriend();
            RegisterMoney();
            RegisterRanking();
        }

        // Each area's requests, in its own file GameServer.<Area>.cs.
        partial void RegisterProfile();
        partial void RegisterCall();
        partial void RegisterChat();
        partial void RegisterFriend();
        partial void RegisterMoney();
        partial void RegisterRanking();

        public string AndroidUrl { get { return "http://" + Host + ":" + HttpPort + "/update.apk"; } }

        /// <summary>Opens the four ports. State (accounts...) is kept across Stop/Start.</summary>
        public void Start()
        {
            if (IsRunning)
            {
                return;
            }
            try
            {
                _accessListener = Listen(Port);
                _logicListener = Listen(LogicPort);
                StartFtp();
                StartHttp();
            }
            catch (Exception)
            {
                Stop();
                throw;
            }
            IsRunning = true;
            _accessThread = AcceptLoop(_accessListener, true);
            _logicThread = AcceptLoop(_logicListener, false);
            Print("server: access " + Host + ":" + Port + ", logic " + LogicPort + ", ftp " + FtpPort + " (" + FilesDir + "), http " + HttpPort
                + ", version " + Version + (Maintenance ? ", maintenance" : ""));
        }

        /// <summary>Closes the ports and every connection; the ports are free when it returns.</summary>
        public void Stop()
        {
            IsRunning = false;
            if (_accessListener != null) { _accessListener.Stop(); _accessListener = null; }
            if (_logicListener != null) { _logicListener.Stop(); _logicListener = null; }
            if (_accessThread != null) { _accessThread.Join(2000); _accessThread = null; }
            if (_logicThread != null) { _logicThread.Join(2000); _logicThread = null; }
            List<Session> sessions;
            lock (Sync)
            {
                sessions = new List<Session>(Sessions);
            }
            foreach (Session session in sessions)
            {
                session.Close();
            }
            foreach (Session session in sessions)
            {
                session.Join(2000);
            }
            lock (Sync)
            {
                Sessions.Clear();
                Online.Clear();
            }
            StopHttp();
            StopFtp();
        }

        // ---------------- console commands (the operator's staff) ----------------

        /// <summary>Runs one console line: "approve USERID", "share USERID YUAN" or "notice TEXT". Returns what to print.</summary>
        public string Command(string line)
        {
            line = (line ?? string.Empty).Trim();
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            int userId;
            switch (verb)
            {
                case "approve":
                    if (!int.TryParse(rest, out userId))
                    {
                        return "usage: approve USERID";
                    }
                    return Approve(userId) ? "approved " + userId : "no user " + userId;
                case "share":
                    string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    int yuan;
                    if (args.Length != 2 || !int.TryParse(args[0], out userId) || !int.TryParse(args[1], out yuan))
                    {
                        return "usage: share USERID YUAN";
                    }
                    return Share(userId, yuan) ? "shared " + userId : "no user " + userId;
                case "notice":
                    return "notice sent to " + Notice(rest) + " user(s)";
                case "":
                    return string.Empty;
                default:
                    return "commands: approve USERID | share USERID YUAN | notice TEXT | quit";
            }
        }

        /// <summary>
        /// Passes the user's pending checks (profile change, anchor audit, real name) and pushes the
        /// changes (GameServer.Profile.cs). False when there is no such user.
        /// </summary>
        public bool Approve(int userId)
        {
            lock (Sync)
            {
                Account account;
                if (!AccountsById.TryGetValue(userId, out account) || userId == SystemUserId)
                {
                    return false;
                }
                PassChecks(account);
                return true;
            }
        }

        /// <summary>
        /// Someone joined through the user's shared link: one more share, its reward and the total reward
        /// up by yuan, pushed. False when there is no such user.
        /// </summary>
        public bool Share(int userId, int yuan)
        {
            lock (Sync)
            {
                Account account;
                if (!AccountsById.TryGetValue(userId, out account) || userId == SystemUserId)
                {
                    return false;
                }
                account.ShareNum++;
                account.ShareReward += yuan * 100;
                account.ShareTotalReward += yuan * 100;
                PushInfo(account, E_USER_INFO_TYPE.SHARE_NUM);
                PushInfo(account, E_USER_INFO_TYPE.SHARE_REWARD);
                PushInfo(account, E_USER_INFO_TYPE.SHARE_TOTAL_REWARD);
                return true;
            }
        }

        /// <summary>A system notice: a chat from user 1 to every logged-in user. Returns how many got it.</summary>
        public int Notice(string text)
        {
            lock (Sync)
            {
                int count = 0;
                foreach (Session session in Online.Values)
                {
                    ChatInfo chat = new ChatInfo();
                    chat.sendTime = NowMs();
                    chat.msgContent = text;
                    LTC_ChatMsgMsg msg = new LTC_ChatMsgMsg();
                    msg.chatifo.callID = SystemUserId;
                    msg.chatifo.answerID = session.UserId;
                    msg.chatifo.callName = AccountsById[SystemUserId].Name;
                    msg.chatifo.chatifo.Add(chat);
                    if (session.Send(msg))
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        // ---------------- helpers for the areas ----------------

        public static long NowMs()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public void Print(string line)
        {
            Action<string> output = Output;
            if (output != null)
            {
                output(line);
            }
        }

        /// <summary>Sends to a user's logged-in session; false when the user is not online.</summary>
        public bool SendTo(int userId, Message msg)
        {
            Session session;
            lock (Sync)
            {
                if (!Online.TryGetValue(userId, out session))
                {
                    return false;
                }
            }
            return session.Send(msg);
        }

        /// <summary>The logged-in account of a session, or null.</summary>
        public Account AccountOf(Session session)
        {
            Account account;
            return session.UserId != 0 && AccountsById.TryGetValue(session.UserId, out account) ? account : null;
        }

        /// <summary>Registers the handler of a request class (its id comes from getID()).</summary>
        private void On<T>(Action<Session, T> handler) where T : Message, new()
        {
            _handlers[new T().getID()] = (session, msg) => handler(session, (T)msg);
        }

        // ---------------- connections ----------------

        private static TcpListener Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(Host), port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            return listener;
        }

        private Thread AcceptLoop(TcpListener listener, bool isAccess)
        {
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    Socket socket;
                    try
                    {
                        socket = listener.AcceptSocket();
                    }
                    catch (Exception)
                    {
                        return; // Stop
                    }
                    socket.NoDelay = true;
                    Session session;
                    lock (Sync)
                    {
                        session = new Session(this, ++_nextSessionId, socket, isAccess);
                        Sessions.Add(session);
                    }
                    if (!isAccess)
                    {
                        Connected(session);
                    }
                    session.Start();
                }
            });
            thread.IsBackground = true;
            thread.Name = isAccess ? "access accept" : "logic accept";
            thread.Start();
            return thread;
        }

        /// <summary>One frame from a session: "message id int32 + body".</summary>
        internal void Receive(Session session, byte[] body)
        {
            int index = 0;
            int id = ByteUtil.GetInt32(body, ref index);
            Type type;
            if (!_messageTypes.TryGetValue(id, out type))
            {
                Print("<- unknown message " + id + " from " + session.Who + " (ignored)");
                return;
            }
            Message msg = (Message)Activator.CreateInstance(type);
            try
            {
                msg.read(body, 4);
            }
            catch (Exception e)
            {
                Print("<- " + type.Name + " from " + session.Who + ": unreadable body (" + e.Message + ")");
                return;
            }
            Action<Session, Message> handler;
            bool known = _handlers.TryGetValue(id, out handler);
            lock (Sync)
            {
                Received.Add(type.Name);
                Print("<- " + type.Name + " from " + session.Who + (known ? string.Empty : " (not handled, ignored)"));
                if (known)
                {
                    try
                    {
                        handler(session, msg);
                    }
                    catch (Exception e)
                    {
                        Print("!! " + type.Name + ": " + e);
                    }
                }
            }
        }

        /// <summary>The read thread of a session ended.</summary>
        internal void Closed(Session session)
        {
            lock (Sync)
            {
                Sessions.Remove(session);
                Logout(session);
            }
        }
    }
}
