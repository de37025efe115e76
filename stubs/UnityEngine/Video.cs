// Stand-in for Unity's engine (UnityEngine.Video): a player of placeholder clips.
namespace UnityEngine.Video
{
    /// <summary>A placeholder clip: a name and a length in seconds.</summary>
    public class VideoClip : Object
    {
        public double length;
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public RenderTexture targetTexture;
        AudioSource audioOut;
        float endsAt;

        public bool isPlaying => Time.time < endsAt;

        void OnDisable() => Stop();

        public void Play()
        {
            endsAt = Time.time + (clip ? (float)clip.length : 0);
            Engine.Say("video " + name + " plays " + (clip ? clip.name : "nothing") + (audioOut ? " with sound on " + audioOut.name : ""));
        }

        public void Stop()
        {
            if (isPlaying) Engine.Say("video " + name + " stops");
            endsAt = 0;
        }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) => audioOut = source;
    }
}
