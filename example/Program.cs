using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;
using Object = UnityEngine.Object;

/// <summary>
/// The host: plays Unity's part for the app's scripts. It sets the screen, loads the loading scene,
/// runs frames until the main scene is up, then passes on the commands a person's input gives,
/// one a line, each followed by at least one frame.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int width = 1080, height = 1920;
        if (args.Length > 1 && (!int.TryParse(args[0], out width) || !int.TryParse(args[1], out height))) (width, height) = (1080, 1920);
        Start(width, height);
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Starts the app on a fresh engine; returns once the main scene has run its first frame.</summary>
    public static void Start(int width, int height)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        Engine.Scenes.Add(Scenes.Loading);
        Engine.Scenes.Add(Scenes.MainScene);
        SceneManager.LoadScene(0);
        for (int i = 0; i < 300 && !MainUI.GetInstance(); i++) Engine.Frame();
        Engine.Frame();
        // Nothing in the app calls AutoUI's ratio reduction; the host logs the screen's ratio with it.
        First<AutoUI>().LogSimplestRatio(width, height);
    }

    /// <summary>Runs one command, then at least one frame.</summary>
    public static void Do(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string command = words[0], arg = words.Length > 1 ? words[1].Trim() : "";
        Console.WriteLine("> " + line.Trim());
        switch (command)
        {
            case "click": Click(arg); break;
            case "tap": Engine.Tap(); break;
            case "key":
                if (Enum.TryParse(arg, true, out KeyCode key) && Enum.IsDefined(key)) Engine.PressKey(key);
                else Console.WriteLine("no key " + arg);
                break;
            case "found":
            case "lost":
                if (!Engine.Objects.Any(o => o.GetComponent<TrackableBehaviour>()?.TrackableName == arg)) Console.WriteLine("no card " + arg);
                Engine.Guard(() => TrackableBehaviour.See(arg, command == "found"));
                break;
            case "pause":
            case "resume": Engine.Pause(command == "pause"); break;
            case "dataset":
                if (!File.Exists(Path.Combine(Application.streamingAssetsPath, "Vuforia", arg + ".xml"))) Console.WriteLine("no dataset " + arg);
                Engine.Guard(() => First<AutoCreateImage>().LoadDataSet(arg));
                break;
            case "wait":
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Engine.Run(seconds);
                else Console.WriteLine("not a number of seconds: " + arg);
                break;
            case "show": Show(arg); break;
            default: Console.WriteLine("unknown command " + command); break;
        }
        if (!Engine.Quitting) Engine.Frame();
    }

    /// <summary>The first component of that type in the scene.</summary>
    static T First<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c);

    /// <summary>A click on the Button of an active object, while the EventSystem is on.</summary>
    static void Click(string name)
    {
        var go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        var button = go ? go.GetComponent<Button>() : null;
        if (!go) Console.WriteLine(Engine.Objects.Any(o => o.name == name) ? "ignored: " + name + " is hidden" : "no object " + name);
        else if (!GameObject.Find("EventSystem")) Console.WriteLine("ignored: the EventSystem is off");
        else if (!button) Console.WriteLine(name + " has no Button");
        else Engine.Guard(button.onClick.Invoke);
    }

    /// <summary>Active state, position, scale, and each component's public values of simple types and assets' names.</summary>
    static void Show(string name)
    {
        var go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (!go)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        var t = go.transform;
        Console.WriteLine(name + ": " + (go.activeInHierarchy ? "shown" : "hidden") + " (activeSelf " + go.activeSelf + "), localPosition " + t.localPosition + ", position " + t.position + ", scale " + t.localScale);
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var values = new List<string>();
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType) Values(c, type, "", values);
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    static void Values(object owner, Type type, string prefix, List<string> values)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        var members = type.GetFields(flags).Select(f => (f.Name, f.GetValue(owner)))
            .Concat(type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, p.GetValue(owner))));
        foreach (var (member, value) in members)
        {
            if (value is float || value is double) values.Add(prefix + member + " " + Convert.ToDouble(value).ToString("0.###", CultureInfo.InvariantCulture));
            else if (value is Texture tex) values.Add(prefix + member + " " + tex.name + " " + tex.width + "x" + tex.height);
            else if (value is Object asset && !(value is GameObject || value is Component)) values.Add(prefix + member + " " + asset.name);
            else if (value is ValueType && value.GetType().IsNested) Values(value, value.GetType(), prefix + member + ".", values);
            else if (value is ValueType || value is string) values.Add(prefix + member + " " + value);
        }
    }
}
