/*
 * Runs one player as a dotnet child process and talks to it over standard input and output.
 * Commands are written one per line. The asynchronous reader collects each output line into a list
 * under a lock. WaitFor scans that list from a cursor that moves past every line it matches, so
 * waits consume output in order. Show and WaitScreen build on this with echoed command markers,
 * and Dispose kills the process tree if it is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One phone: stubs/Player run as its own process (the scripts' managers are static singletons),
// driven by the player's commands and read from its output.
public sealed class PlayerProcess : IDisposable
{
    // The server stand-in's port for the tests: VIDEOCHAT_TEST_PORT, else the shipped setting's 7000.
    public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("VIDEOCHAT_TEST_PORT") ?? "7000");

    /// <summary>
    /// Kept so Restart can start a new process on the same data.
    /// </summary>
    public readonly string DataDir;
    private readonly Process _process;
    /// <summary>
    /// Filled on the output-reading thread and read on the test thread; every access takes its
    /// lock.
    /// </summary>
    private readonly List<string> _lines = new List<string>();
    /// <summary>
    /// Index of the first line the next WaitFor looks at; it only moves forward.
    /// </summary>
    private int _cursor;

    public PlayerProcess(string dataDir = null)
    {
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        string exe = Path.Combine(AppContext.BaseDirectory, "Player.dll");
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        info.ArgumentList.Add(exe);
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(DataDir);
        // Only a port other than 7000 needs a resources overlay, whose ServerList points at
        // localhost with that port.
        if (Port != 7000)
        {
            string overlay = Path.Combine(DataDir + "-resources", "Config");
            Directory.CreateDirectory(overlay);
            File.WriteAllText(Path.Combine(overlay, "ServerList.txt"), "localhost:" + Port);
            info.ArgumentList.Add("--resources");
            info.ArgumentList.Add(DataDir + "-resources");
        }
        _process = Process.Start(info);
        // The handler is attached before BeginOutputReadLine, from which lines start being raised,
        // so none are missed. A null Data marks the end of the stream and is dropped.
        _process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (_lines) _lines.Add(e.Data); };
        _process.BeginOutputReadLine();
    }

    public bool Exited => _process.HasExited;

    public void Do(string command)
    {
        _process.StandardInput.WriteLine(command);
        _process.StandardInput.Flush();
    }

    // Waits for a line containing text, after the last line waited for; returns it.
    public string WaitFor(string text, int seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            lock (_lines)
            {
                for (int i = _cursor; i < _lines.Count; i++)
                {
                    if (_lines[i].Contains(text))
                    {
                        // Moving past the match means a repeated WaitFor for the same text needs a
                        // new line.
                        _cursor = i + 1;
                        return _lines[i];
                    }
                }
            }
            Thread.Sleep(20);
        }
        throw new TimeoutException("no line with \"" + text + "\" in:\n" + Output);
    }

    // What is on screen now.
    public string Show()
    {
        Do("show");
        Do("wait 0");
        // The screen is the lines between the echoes of show and wait 0. For example, with ">
        // show" at 10, screen lines at 11 and 12 and "> wait 0" at 13, from is 11, _cursor becomes
        // 14 and the range takes 14 - 1 - 11 = 2 lines.
        WaitFor("> show");
        int from = _cursor;
        WaitFor("> wait 0");
        lock (_lines) return string.Join("\n", _lines.GetRange(from, _cursor - 1 - from));
    }

    // Waits until the screen shows text; returns the screen.
    public string WaitScreen(string text, int seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        // Each try sends a fresh show, 200 ms apart, until the text appears or the time runs out.
        string screen = Show();
        while (!screen.Contains(text))
        {
            if (DateTime.Now > end) throw new TimeoutException("screen has no \"" + text + "\":\n" + screen);
            Thread.Sleep(200);
            screen = Show();
        }
        return screen;
    }

    public bool WaitExit(int seconds = 20) => _process.WaitForExit(seconds * 1000);

    public string Output
    {
        get { lock (_lines) return string.Join("\n", _lines); }
    }

    public void Dispose()
    {
        if (!_process.HasExited)
        {
            // Kill(true) ends the whole process tree. WaitForExit then waits until it is gone,
            // which also covers a process that already quit normally.
            _process.Kill(true);
        }
        _process.WaitForExit();
    }
}
