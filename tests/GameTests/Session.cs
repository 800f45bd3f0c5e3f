using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host program does, on a copy of StreamingAssets, and drives it with
/// the host's commands; what the game logs is kept in Log.</summary>
public static class Session
{
    public static readonly List<string> Log = new List<string>();
    public static string StreamingAssets;

    public static void Start()
    {
        Engine.Reset();
        typeof(UIMgr).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        string root = Host.FindRoot();
        if (StreamingAssets != null) Directory.Delete(StreamingAssets, true);
        StreamingAssets = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Copy(Path.Combine(root, "002_Com", "StreamingAssets"), StreamingAssets);
        Engine.SetDataRoot(root, StreamingAssets);
        Log.Clear();
        Debug.Sink = Log.Add;
        Host.StartGame();
        Engine.Flush();
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }

    /// <summary>Runs host commands; a command the host refuses fails the test.</summary>
    public static void Run(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
    }

    public static GameObject Find(string path) => Engine.FindPath(path);

    public static bool Shown(string path) => Find(path) is GameObject g && g.activeInHierarchy;

    public static string Text(string path) => Find(path).GetComponent<UnityEngine.UI.Text>().text;
}
