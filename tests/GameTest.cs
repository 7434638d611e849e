using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game fresh from the menu with no saved prefs, as the example does, and plays
/// it through the example's commands. A script exception, which the engine only logs, fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>Loads the menu; prefs set before this are what the game finds saved.</summary>
    protected void Start() { Engine.Start(0); }

    /// <summary>Loads the menu with the tutorial saved as done, so levels start without its pages.</summary>
    protected void StartWithTutorialSeen()
    {
        PlayerPrefs.SetInt("tutorialSeen", 6);
        Start();
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Program.Run(command));
    }

    /// <summary>From the menu into a level, past its tutorial page if it shows one.</summary>
    protected void PlayLevel(int level)
    {
        Do("click Play", "wait 0.6");
        if (level > 3) Do("click NextPanel");
        Do("click Level_" + level, "wait 1.2");
        if (Time.timeScale == 0) Do("click Continue", "wait 0.6");
    }

    /// <summary>Saved statistics of levels 1, 2, ... as the game keeps them.</summary>
    protected static void SaveLevels(params string[] entries)
    {
        for (int i = 0; i < entries.Length; i++) PlayerPrefs.SetString("level_" + (i + 1), entries[i]);
    }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    protected static BallLife Ball { get { return Find<BallLife>("Ball"); } }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
