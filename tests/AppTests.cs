using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One short test a job, each starting the app through the example host on a fresh engine and
/// driving it with the host's own commands.
/// </summary>
public class AppTests
{
    /// <summary>Starts the app and returns what it prints while the commands run.</summary>
    static string Run(params string[] commands) => RunOn(1080, 1920, commands);

    static string RunOn(int width, int height, params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Start(width, height);
            foreach (var command in commands) Program.Do(command);
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static GameObject Find(string name) => System.Linq.Enumerable.FirstOrDefault(Engine.Objects, o => o.name == name);

    [Fact]
    public void LoadingPicksThePictureAndHandsOverToTheMainScene()
    {
        var output = RunOn(1536, 2048);
        Assert.Contains("* hide iphoneSpr", output);
        Assert.Contains("* scene 1 loaded", output);
        Assert.True(MainUI.GetInstance());
        Assert.Equal(1f, Find("Canvas").GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight);
    }
}
