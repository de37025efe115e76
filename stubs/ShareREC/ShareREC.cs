// Stand-in for the ShareREC screen recorder SDK (namespace cn.sharerec). Nothing is recorded
// here: it keeps the recording state and prints each start and stop.
using UnityEngine;

namespace cn.sharerec
{
    public class ShareREC
    {
        static bool recording;
        static float startedAt;

        /// <summary>The stand-in can record, so it says true.</summary>
        public static bool IsAvailable() => true;

        public static void StartRecorder()
        {
            recording = true;
            startedAt = Time.time;
            Engine.Say("ShareREC recording");
        }

        public static void StopRecorder()
        {
            Engine.Say(recording ? "ShareREC stopped, " + (Time.time - startedAt).ToString("0.0") + " s recorded" : "ShareREC stopped, nothing recorded");
            recording = false;
        }
    }
}
