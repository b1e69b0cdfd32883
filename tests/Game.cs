using System;
using System.IO;
using AppAdvisory.SharingSystem;
using UnityEngine;
using Xunit;

// the game keeps its state in static fields: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean state: saves cleared, the statics that no scene resets put back, the Infinite scene loaded anew.
public abstract class Game
{
    /// <summary>
    /// This runs once before the first test, so every scene is registered before any Launch.
    /// </summary>
    static Game()
    {
        Scenes.Register();
    }

    protected Game()
    {
        // Saves are cleared before the scene loads, so the scene's start reads empty prefs.
        PlayerPrefs.DeleteAll();
        canvasManager.shopTime = false;
        VSSHARE.screenshotTaken = VSSHARE.shareButtonShown = false;
        Launch();
    }

    protected static void Launch()
    {
        Host.Load("Infinite");
        // One frame runs so the new scene has played a frame before the test looks.
        Host.Frame();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Run(command);
    }

    // runs frames until the condition holds, for at most the given seconds
    protected static void Until(Func<bool> condition, float seconds)
    {
        // The frame count is capped at seconds divided by the frame time. The final check fails
        // the test if the condition never held.
        for (int frame = 0; frame < seconds / Time.deltaTime && !condition(); frame++)
            Host.Frame();
        Assert.True(condition());
    }

    // what the commands print to the console
    protected static string Printed(params string[] commands)
    {
        // The console is put back in finally, even when a command throws.
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static T Part<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static float Alpha(string canvas) => Part<CanvasGroup>(canvas).alpha;
    protected static characterControls Runner => Find<characterControls>();
    protected static int Gems => PlayerPrefs.GetInt("GemKey");

    // runs into the tutorial's first lethalLow without jumping
    protected static void Crash()
    {
        Do("click Button_Click_Start", "wait 7");
        Assert.True(GM.tempgameOver);
    }
}
