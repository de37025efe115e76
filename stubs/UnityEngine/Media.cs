// Stand-in for Unity's engine (UnityEngine): sound, animation, rendering, particles, lights and
// textures. Nothing is drawn or heard: each thing a person would see or hear prints one line.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>A placeholder clip: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>Plays the clip each time the source is enabled, as Unity's default does.</summary>
        public bool playOnAwake = true;
        float endsAt;

        public bool isPlaying => Time.time < endsAt;

        void OnEnable()
        {
            if (playOnAwake && clip) Play();
        }

        void OnDisable() => Stop();

        public void Play()
        {
            endsAt = Time.time + (clip ? clip.length : 0);
            Engine.Say("sound " + name + " plays " + (clip ? clip.name : "nothing"));
        }

        public void Stop()
        {
            if (isPlaying) Engine.Say("sound " + name + " stops");
            endsAt = 0;
        }

        public void PlayOneShot(AudioClip clip) => Engine.Say("sound " + name + " plays once " + clip.name);
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
            Engine.Say("animator " + this.name + " " + name + " = " + value);
        }
    }

    public class Renderer : Component
    {
        bool visible = true;

        public bool enabled
        {
            get => visible;
            set
            {
                if (visible != value) Engine.Say((value ? "show renderer " : "hide renderer ") + name);
                visible = value;
            }
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Light : Behaviour
    {
        public float range = 10;
    }

    public enum ParticleSystemCurveMode { Constant, TwoConstants }

    /// <summary>Holds the module values that the app reads and scales; it emits nothing.</summary>
    public class ParticleSystem : Component
    {
        MinMaxCurve size = 1, rate = 10;
        bool emitting = true, shaped = true;
        float radius = 1;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxCurve startSize { get => ps.size; set => ps.size = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emitting; set => ps.emitting = value; }
            public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.shaped; set => ps.shaped = value; }
            public float radius { get => ps.radius; set => ps.radius = value; }
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constant, constantMin, constantMax;

            public MinMaxCurve(float constant) : this() { this.constant = constant; }
            public MinMaxCurve(float min, float max) : this()
            {
                mode = ParticleSystemCurveMode.TwoConstants;
                constantMin = min;
                constantMax = max;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    /// <summary>Pixels are RGBA, four bytes each, rows from the top.</summary>
    public class Texture2D : Texture
    {
        internal readonly byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        /// <summary>Encodes the pixels as a PNG file's bytes.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Nothing is drawn, so there is no picture memory to free.</summary>
        public void Release() { }
    }

    public static class ScreenCapture
    {
        /// <summary>There is no renderer: the screen is a blank, opaque black picture of Screen's size.</summary>
        public static Texture2D CaptureScreenshotAsTexture()
        {
            var tex = new Texture2D(Screen.width, Screen.height);
            for (int i = 3; i < tex.pixels.Length; i += 4) tex.pixels[i] = 255;
            return tex;
        }
    }
}
