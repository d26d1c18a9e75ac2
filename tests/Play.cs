using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds static state, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as a player would, through the example's scenes, with its output captured.</summary>
public static class Play
{
    static StringWriter output = new StringWriter();

    /// <summary>A fresh install (or, with fresh false, a restart that keeps what was saved), then saved values, then the scene.</summary>
    public static void Begin(string scene = "TitleScene", bool fresh = true, params (string key, int value)[] saved)
    {
        Engine.Reset();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-PlayerPrefs.txt");
        if (fresh)
        {
            PlayerPrefs.DeleteAll();
            AppStore.bought.Clear();
        }
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start(scene);
    }

    /// <summary>Opens a stage's board from the title.</summary>
    public static GameController Board(string mode, int stage, params (string, int)[] saved)
    {
        Begin("TitleScene", true, saved);
        return ToBoard(mode, stage);
    }

    public static GameController ToBoard(string mode, int stage)
    {
        Do("tap START", "tap " + mode, "tap Stage" + stage);
        return Camera.main.GetComponent<GameController>();
    }

    /// <summary>This test's own purchase, restored from the store stand-in through the title's shop.</summary>
    public static void Buy(string productId)
    {
        AppStore.bought.Add(productId);
        Camera.main.GetComponent<TitleController>().iapObject.GetComponent<Purchaser>().RestorePurchases();
    }

    /// <summary>Runs commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Program.Run(command);
        return output.ToString().Substring(from);
    }

    public static string Printed() => output.ToString();
    public static int Count(string text, string part) => text.Split(part).Length - 1;

    public static GameObject Find(string name) => Program.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string Scene => Engine.sceneName;

    /// <summary>The swipes that solve a shipped map, read from its numbering.</summary>
    public static string[] Solution(string mode, int stage)
    {
        int[][] rows = File.ReadAllLines(Path.Combine(Application.dataPath, "assets", $"map_{mode}_{stage:D4}.txt"))
            .Select(l => l.Split(',').Select(int.Parse).ToArray()).ToArray();
        var cells = Enumerable.Range(0, rows.Length).SelectMany(y => rows[y].Select((v, x) => (v, x, y))).Where(c => c.v > 0).OrderBy(c => c.v).ToArray();
        return cells.Zip(cells.Skip(1), (a, b) => "swipe " + (b.x > a.x ? "right" : b.x < a.x ? "left" : b.y > a.y ? "down" : "up")).ToArray();
    }
}
