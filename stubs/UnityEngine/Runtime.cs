// Stand-in for Unity's engine (UnityEngine): time, input, screen, application, storage, logging
// and the yield instructions of coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Mimics Unity's engine services, which the host drives; Log writes to standard output rather
    /// than Unity's console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Only three keys exist here, unlike Unity's full key list.
    /// </summary>
    public enum KeyCode { A, P, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        internal static bool tap, nextTap;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && tap;
    }

    public static class Screen
    {
        /// <summary>Set by the host, as the device gives them.</summary>
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        /// <summary>A writable folder for the app's own files: ar-card-app in the system's temporary folder.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ar-card-app")).FullName;

        /// <summary>The files shipped with the app: StreamingAssets beside the host program.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit()
        {
            Engine.Say("quit");
            Engine.Quitting = true;
        }

        /// <summary>
        /// Only prints the URL, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Say("open URL " + url);
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    /// <summary>Assets the host registered by path (Engine.Resource).</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float wakeAt;
    }

    /// <summary>A scene loading in the background: progress rises to 0.9, then waits for allowSceneActivation.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public float progress { get; private set; }
        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }

        internal void Step()
        {
            // Each step adds 0.3, so progress reads 0.3, 0.6 and then 0.9; a later step with
            // activation allowed loads the scene. Unity's progress follows real loading instead.
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                Engine.loads.Remove(this);
                Engine.LoadScene(scene);
                progress = 1;
                isDone = true;
            }
        }
    }
}
