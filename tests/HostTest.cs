using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app through the example host on a fresh engine and drives it with the host's own
/// commands, keeping what it prints.
/// </summary>
public abstract class HostTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    int seen;

    protected HostTest() => Console.SetOut(output);

    public void Dispose() => Console.SetOut(console);

    /// <summary>Starts the app; returns what it printed up to the main scene's first frame.</summary>
    protected string Start(int width = 1080, int height = 1920)
    {
        Program.Start(width, height);
        return Take();
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        foreach (var command in commands) Program.Do(command);
        return Take();
    }

    /// <summary>Opens the scan view and lets the card's one-time video play, so the next find shows its content.</summary>
    protected void ScanAfterVideo(string card) => Do("click mainSaoBtn", "found " + card, "wait 1.2", "lost " + card);

    /// <summary>All the app printed since it started.</summary>
    protected string Printed => output.ToString();

    string Take()
    {
        var all = output.ToString();
        var text = all.Substring(seen);
        seen = all.Length;
        return text;
    }

    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static bool Shown(string name) => Find(name) && Find(name).activeInHierarchy;

    protected static void InOrder(string text, params string[] lines)
    {
        int at = 0;
        foreach (var line in lines)
        {
            at = text.IndexOf(line, at, StringComparison.Ordinal);
            Assert.True(at >= 0, "missing, or out of order: " + line);
        }
    }
}
