using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, in a fresh data folder, and drives it with the start's own
/// input lines.
/// </summary>
public static class Play
{
    public static string Data { get; private set; }

    /// <summary>A first launch, run up to the menu.</summary>
    public static void Start(int seed = 1)
    {
        Data = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));
        Restart(seed);
    }

    /// <summary>A new launch on the same data folder, run up to the menu.</summary>
    public static void Restart(int seed = 1)
    {
        Scenes.Start(Data, seed);
        Until(() => Host.LoadedScene == "Main" && Host.ActiveObjects().Any(g => g.name == "MenuUI"), 10);
        Do("wait 0.1");
    }

    /// <summary>The player leaves the game: every object is destroyed, so its last saves are done.</summary>
    public static void Quit()
    {
        Host.Reset(Data);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    /// <summary>Steps frames until the condition holds, at most the given game seconds.</summary>
    public static void Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Host.Step();
        Assert.True(condition(), "condition not met in " + seconds + " s");
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static GameController Controller { get { return GameController.instance; } }
    public static GameState State { get { return GameManager.instance.state; } }
}
