using System;
using System.IO;
using AllaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

// The game's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the example's scene afresh with its own PlayerPrefs file and drives it with
/// the example's typed commands; what the stand-ins print is kept for reading.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();
    protected AllButtonTouchScript menu;
    readonly TextWriter console = Console.Out;
    StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Launch();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected void Launch() { menu = Program.BuildScene(prefs); }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Program.Command(command), command);
    }

    /// <summary>What the stand-ins printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output = new StringWriter();
        Console.SetOut(output);
        return text;
    }

    protected static string Layer { get { return GameEngine.CurrentLayer; } }
    protected static int Score { get { return AllButtonTouchScript.PlayerScore; } }
    protected PlayerMoveInPathScript Player { get { return menu.Player.GetComponent<PlayerMoveInPathScript>(); } }
    protected static EnemyMoveInPathScript Enemy(GameObject car) { return car.GetComponent<EnemyMoveInPathScript>(); }

    /// <summary>Waits out the intro, then Play and the level's button, and the countdown.</summary>
    protected void StartRun(string levelButton)
    {
        Run("wait 3", "tap MM_PlayBtn", "wait 1", "tap " + levelButton, "wait 5");
        Assert.Equal("GamePlayScreen", Layer);
    }

    /// <summary>Waits game time until the condition holds, at most the given seconds.</summary>
    protected void WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.05f)
            Run("wait 0.05");
        Assert.True(condition());
    }

    protected void Crash(string levelButton)
    {
        StartRun(levelButton);
        WaitFor(() => Layer == "GameOverScreen", 30);
        Run("wait 1");
    }
}
