using System;
using System.Text.RegularExpressions;
using System.Threading;
using ServerStandIn;

// Steps several test classes share: a registered, logged-in phone; a restart that logs in by itself; a known phone at
// the password step; a profile found by ID.
public static class Players
{
    // The SMS code the server printed last for the phone.
    public static string WaitCode(GameServer server, string phone)
    {
        for (int i = 0; i < 200; i++)
        {
            lock (server.Sync)
            {
                if (server.SmsCodes.TryGetValue(phone, out string code)) return code;
            }
            Thread.Sleep(50);
        }
        throw new TimeoutException("no SMS code for " + phone);
    }

    // First run: login panel, unknown phone, register with an SMS code.
    public static PlayerProcess Register(GameServer server, string phone, string password = "abc123")
    {
        PlayerProcess player = new PlayerProcess();
        player.WaitScreen("FirstPanel");
        player.Do("click btnZhu");
        player.Do("click togAgree");
        player.Do("type inputPhoneNum " + phone);
        player.Do("click btnLogin");
        player.WaitScreen("RegisterPanel");
        player.Do("click btnGetVC");
        player.Do("click togAgree");
        player.Do("type inputVC " + WaitCode(server, phone));
        player.Do("type inputPW " + password);
        player.Do("click btnRegister");
        player.WaitFor("native: ShowCenterTips(登录成功)");
        return player;
    }

    public static void WaitUntil(Func<bool> condition, string what)
    {
        for (int i = 0; i < 200 && !condition(); i++) Thread.Sleep(50);
        Xunit.Assert.True(condition(), what);
    }

    // The phone quits and is started again: it logs in by itself (with what the server holds now).
    public static PlayerProcess Restart(PlayerProcess player)
    {
        player.Do("quit");
        player.WaitExit();
        player.Dispose();
        PlayerProcess again = new PlayerProcess(player.DataDir);
        again.WaitFor("native: startBackgroundSocket");
        return again;
    }

    // A known phone on a fresh phone: the password step.
    public static PlayerProcess StartLogin(string phone)
    {
        PlayerProcess player = new PlayerProcess();
        player.WaitScreen("FirstPanel");
        player.Do("click btnZhu");
        player.Do("click togAgree");
        player.Do("type inputPhoneNum " + phone);
        player.Do("click btnLogin");
        player.WaitScreen("inputPasswPasswNum");
        return player;
    }

    // The home page's search finds the user by ID; its profile is opened.
    public static void OpenProfile(PlayerProcess player, int id)
    {
        player.Do("click btnSearch");
        player.Do("type inputID " + id);
        player.Do("click btnFind");
        player.WaitFor("native: HideWaitPanel");
        player.Do("click btnUser");
        player.WaitScreen("txtID \"" + id + "\"");
    }

    // A click answered by that center tip.
    public static void Tip(PlayerProcess player, string click, string tip)
    {
        player.Do("click " + click);
        player.WaitFor("native: ShowCenterTips(" + tip + ")");
    }

    // Waits until the screen shows text n times (rows come one a frame); returns the screen.
    public static string WaitRows(PlayerProcess player, string text, int n)
    {
        string screen = player.WaitScreen(text);
        for (int i = 0; i < 100 && Regex.Matches(screen, text).Count < n; i++) screen = player.Show();
        return screen;
    }
}
