using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the start joins it: a launch on a save folder, the typed commands, and the screen
/// line read back as fields.
/// </summary>
public sealed class GameDriver : IDisposable
{
    public readonly string SaveFolder;
    public readonly List<string> Logs = new List<string>();

    public GameDriver(string saveFolder = null)
    {
        SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Application.logMessageReceived += OnLog;
        Launch();
    }

    void OnLog(string text, string stackTrace, LogType type) => Logs.Add(type == LogType.Log ? text : $"[{type}] {text}");

    /// <summary>A launch is a new process: GamePref's lazy singleton starts anew. The random
    /// numbers are seeded, so that a run places its diamonds the same way each time.</summary>
    public void Launch()
    {
        UnityEngine.Random.InitState(1);
        typeof(GamePref).GetField("_pref", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.Program.Boot(SaveFolder);
    }

    public void Relaunch()
    {
        Engine.Quit();
        Launch();
    }

    /// <summary>Runs a typed command and returns the screen line.</summary>
    public string Do(string command)
    {
        Assert.Null(Host.Program.Run(command));
        return Host.Program.Screen();
    }

    public static Dictionary<string, string> Fields(string line) =>
        line.Split('|')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);

    public static Dictionary<string, string> Texts(string line) =>
        line.Split('|')[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2)).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.First().Length > 1 ? g.First()[1] : "");

    public static string[] Buttons(string line) =>
        line.Substring(line.IndexOf("| buttons:", StringComparison.Ordinal) + 10).Split(' ', StringSplitOptions.RemoveEmptyEntries);

    public Dictionary<string, string> Screen => Fields(Host.Program.Screen());
    public GameRoot Root => GameRoot.Instance;

    /// <summary>Starts the run from the start screen.</summary>
    public void StartRun()
    {
        Do("wait 1");
        Do("click cliclMask");
    }

    /// <summary>Level 21 (the space key twice), started: its first stretch has no lessons and a
    /// drop no faster than level 1's.</summary>
    public void StartLevel21()
    {
        Do("wait 1");
        Do("key space");
        Do("key space");
        Do("click cliclMask");
    }

    /// <summary>Waits, never tapping, until the run has ended.</summary>
    public bool WaitForEnd(float seconds)
    {
        for (float t = 0; t < seconds && Screen["state"] != "End"; t += 0.1f)
            Do("wait 0.1");
        return Screen["state"] == "End";
    }
    public DALTELIO_Player Player => GameRoot.Instance.player;

    /// <summary>
    /// Plays as a user would: a tap while the tile under the player shows an unused tap marker,
    /// a hold while the run stands frozen for the hold lesson, else a short wait.
    /// </summary>
    public bool PlayUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.05f)
        {
            if (done())
                return true;
            var s = Screen;
            if (s["state"] != "Game")
                Do("wait 0.05");
            else if (s["tile"].EndsWith("+tap"))
                Do("tap");
            else if (Root.drop_flag)
                Do("hold 0.5");
            else
                Do("wait 0.05");
        }
        return done();
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        try
        {
            Directory.Delete(SaveFolder, true);
        }
        catch (IOException)
        {
        }
    }
}
