// The start (a stand-in for the Unity player): plays the scene and takes a user's commands from
// standard input, one a line, 24 frames a second. See README for the commands.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Frames run at a fixed 24 per second, unlike a Unity player, whose frame rate follows
    /// Application.targetFrameRate and the vSync setting.
    /// </summary>
    const double FrameSeconds = 1.0 / 24;

    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "videochat-player");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[i + 1];
            if (args[i] == "--resources") Host.ResourcesOverlay = Path.GetFullPath(args[i + 1]);
        }

        Host.Init(Path.GetFullPath(data));
        BuildScene();

        BlockingCollection<string> commands = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0, nextFrame = 0;
        while (!Host.Quitting)
        {
            string line;
            while (clock.Elapsed.TotalSeconds >= waitUntil && !Host.Quitting && commands.TryTake(out line))
            {
                waitUntil = Run(line.Trim(), clock.Elapsed.TotalSeconds);
            }
            if (commands.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil) Application.Quit();
            if (Host.Quitting) break;

            Host.Frame();
            nextFrame += FrameSeconds;
            double sleep = nextFrame - clock.Elapsed.TotalSeconds;
            if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
        }
        return 0;
    }

    // What the scene holds before anything is opened by name: the Main script, the Canvas the panels
    // live under, the tips root, and the home screen's panels.
    static void BuildScene()
    {
        GameObject canvas = new GameObject("Canvas");
        GameObject tips = new GameObject("CanvasTips");
        tips.tag = "CanvasTips";
        foreach (string panel in new[] { "RankMainPanel", "MainPanel", "TopTitlePanel" })
        {
            GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/" + panel));
            obj.name = panel;
            obj.transform.SetParent(canvas.transform, false);
        }
        new GameObject("Main").AddComponent<Main>();
    }

    // Runs one command; returns the time until which the next command waits.
    static double Run(string line, double now)
    {
        if (line.Length == 0 || line.StartsWith("#")) return now;
        Console.WriteLine("> " + line);
        string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg1 = parts.Length > 1 ? parts[1] : null;
        string rest = parts.Length > 2 ? parts[2] : null;
        try
        {
            switch (parts[0])
            {
                case "click": Host.Click(arg1); break;
                case "type": Host.Type(arg1, rest ?? string.Empty); break;
                case "set": Host.Set(arg1, rest); break;
                case "drag": Host.Drag(arg1, float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "back": Host.Back(); break;
                case "pause": Host.Pause(); break;
                case "resume": Host.Resume(); break;
                case "send": Host.Send(arg1, rest.Split(' ', 2)[0], rest.Contains(' ') ? rest.Split(' ', 2)[1] : null); break;
                case "show": Console.Write(Host.Show()); break;
                case "wait": return now + double.Parse(arg1, CultureInfo.InvariantCulture);
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("error: unknown command " + parts[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        return now;
    }
}
