using System;
using ServerStandIn;

// A test class whose tests each play against a fresh server stand-in.
public abstract class ServerTests : IDisposable
{
    protected readonly GameServer _server = StartTests.StartServer();

    public void Dispose()
    {
        _server.Stop();
    }

    protected Account Account(string phone)
    {
        lock (_server.Sync) return _server.AccountsByPhone[phone];
    }
}
