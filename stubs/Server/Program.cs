// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// dotnet run --project stubs/Server -- [--port 7000] [--version 1.1.5] [--maintenance] [--files DIR]
// Then reads console commands: approve USERID | share USERID YUAN | notice TEXT | quit.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ServerStandIn
{
    /// <summary>
    /// Builds and starts a GameServer from the flags, then waits on one event set by Ctrl+C,
    /// SIGTERM or a quit line. The signal handlers cancel the default exit so that Stop still runs.
    /// An unknown flag returns 2.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 7000;
            string version = "1.1.5";
            bool maintenance = false;
            string files = null;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--port": port = int.Parse(value); i++; break;
                    case "--version": version = value; i++; break;
                    case "--files": files = value; i++; break;
                    case "--maintenance": maintenance = true; break;
                    default:
                        Console.Error.WriteLine("usage: Server [--port 7000] [--version 1.1.5] [--maintenance] [--files DIR]");
                        return 2;
                }
            }

            GameServer server = new GameServer(port, version, maintenance, files);
            server.Start();

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; stop.Set(); });
            Thread console = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim() == "quit")
                    {
                        stop.Set();
                        return;
                    }
                    string answer = server.Command(line);
                    if (answer != string.Empty)
                    {
                        Console.WriteLine(answer);
                    }
                }
                // end of input: keep serving until Ctrl+C or SIGTERM
            });
            console.IsBackground = true;
            console.Start();

            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
