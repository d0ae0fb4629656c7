// The server stand-in: a plain replacement of the app's access/logic server, run off-device.
// Area: the FTP server for pictures and videos (FubarDev.FtpServer), serving FilesDir to
// anonymous users. FtpMgr stores a file as /<userID>/<name>.jpg|.mp4.
using System;
using System.Threading;
using FubarDev.FtpServer;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;

namespace ServerStandIn
{
    public partial class GameServer
    {
        // what LTC_FtpInfoMsg hands out: FubarDev's anonymous login (user "anonymous", an e-mail address as password)
        public const string FtpUser = "anonymous";
        public const string FtpPassword = "guest@example.com";

        private ServiceProvider _ftpServices;
        private IFtpServerHost _ftpHost;

        private void StartFtp()
        {
            ServiceCollection services = new ServiceCollection();
            services.Configure<DotNetFileSystemOptions>(options => options.RootPath = FilesDir);
            services.AddFtpServer(builder => builder.UseDotNetFileSystem().EnableAnonymousAuthentication());
            services.Configure<FtpServerOptions>(options =>
            {
                options.ServerAddress = Host;
                options.Port = FtpPort;
            });
            _ftpServices = services.BuildServiceProvider();
            _ftpHost = _ftpServices.GetRequiredService<IFtpServerHost>();
            _ftpHost.StartAsync(CancellationToken.None).Wait();
        }

        private void StopFtp()
        {
            if (_ftpHost != null)
            {
                try { _ftpHost.StopAsync(CancellationToken.None).Wait(); } catch (Exception) { }
                _ftpHost = null;
            }
            if (_ftpServices != null)
            {
                try { _ftpServices.DisposeAsync().AsTask().Wait(); } catch (Exception) { }
                _ftpServices = null;
            }
        }
    }
}
