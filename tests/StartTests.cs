using System;
using System.IO;
using ServerStandIn;
using Xunit;

// The start: access server, logic server, first screen, maintenance, forced update, back key.
public class StartTests
{
    /// <summary>
    /// With the default version the player reaches the first panel; "1.2.0", as used in the
    /// forced-update test, leads to the download panel instead.
    /// </summary>
    public static GameServer StartServer(string version = "1.1.5", bool maintenance = false)
    {
        GameServer server = new GameServer(PlayerProcess.Port, version, maintenance);
        server.Output = null;
        server.Start();
        return server;
    }

    /// <summary>
    /// Reads the request log under the server's Sync lock, the same lock ServerTests takes for
    /// account lookups.
    /// </summary>
    public static bool Received(GameServer server, string request)
    {
        lock (server.Sync) return server.Received.Contains(request);
    }

    [Fact]
    public void StartReachesLogicServerAndOpensFirstPanel()
    {
        GameServer server = StartServer();
        try
        {
            using (PlayerProcess player = new PlayerProcess())
            {
                string screen = player.WaitScreen("FirstPanel");
                Assert.Contains("MainPanel", screen);
                Assert.Contains("RankMainPanel", screen);
                Assert.Contains("TopTitlePanel", screen);
                Assert.True(Received(server, "CTA_GetLogicServerInfoNewMsg"));
                Assert.True(Received(server, "CTL_GetGiftInfoMsg"));
                // The wait is followed by show and a wait for its "> show" output, so the wait has
                // finished before the heartbeat request is checked.
                player.Do("wait 2.5");
                player.Do("show");
                player.WaitFor("> show", 10);
                Assert.True(Received(server, "CTL_HeartBeatMsg"));

                // the back key closes the panel opened last
                player.Do("back");
                Assert.DoesNotContain("FirstPanel", player.Show());
                Assert.Contains("MainPanel", player.Show());
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void MaintenanceTellsAndQuits()
    {
        GameServer server = StartServer(maintenance: true);
        try
        {
            using (PlayerProcess player = new PlayerProcess())
            {
                // The native dialog call must match exactly, and pressing its single button must
                // end the player process.
                player.WaitFor("native: ShowOneBtnTipDialog(提示, 服务器维护中！请稍后再试, 退出)");
                player.Do("send Main OneBtnSure");
                Assert.True(player.WaitExit());
            }
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ForcedUpdateDownloadsAndInstallsThePackage()
    {
        GameServer server = StartServer(version: "1.2.0");
        try
        {
            using (PlayerProcess player = new PlayerProcess())
            {
                player.WaitScreen("AutoDownLoadPanel");
                byte[] package = server.UpdatePackage;
                server.UpdatePackage = null; // the download fails: nothing is installed, the prompt is back
                player.Do("click btnSure");
                player.Do("wait 1");
                Assert.Contains("btnSure", player.Show());
                Assert.DoesNotContain("native: AutoInstall", player.Output);
                // Putting the saved package back lets the second click download and install it.
                server.UpdatePackage = package;
                player.Do("click btnSure");
                // The installed file must be XiaLiao.apk in the player's data directory, byte for
                // byte equal to the server's package.
                string apk = Path.Combine(player.DataDir, "XiaLiao.apk");
                player.WaitFor("native: AutoInstall(" + apk + ")");
                Assert.Equal(server.UpdatePackage, File.ReadAllBytes(apk));
                string screen = player.Show();
                // A finished download shows 100% in both the text and the slider.
                Assert.Contains("txtPro \"100%\"", screen);
                Assert.Contains("sliderDown value=100", screen);
                player.Do("click btnQuit");
                Assert.True(player.WaitExit());
            }
        }
        finally
        {
            server.Stop();
        }
    }
}
