// Stand-in for the rest of the UnityEngine namespace that the game's scripts use: time, screen,
// application, colours, sprites, audio, JSON, ping and the yield instructions.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Host.DeltaTime;
        public static float time => (float)Host.now;
    }

    public static class Application
    {
        public static string persistentDataPath => Host.PersistentDataPath;

        public static void Quit() => Host.Quit();

        public static void OpenURL(string url) => Host.Events.Add("open " + url);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public float aspect;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);

        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    /// <summary>Art is a blank placeholder: a sprite is only its name.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Sound is a blank placeholder: a clip is only its name.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Records what plays, for the host to print.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Host.Events.Add("sound " + clip?.name);

        public void PlayOneShot(AudioClip one) => Host.Events.Add("sound " + one?.name);

        public void Stop()
        {
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>No network: a ping completes a frame after it is made.</summary>
    public sealed class Ping
    {
        private readonly int frame = Host.frameCount;

        public Ping(string address)
        {
        }

        public bool isDone => Host.frameCount > frame;

        public void DestroyPing()
        {
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;

        public bool allowSceneActivation = true;

        public virtual bool isDone => done;
    }

    /// <summary>Only named by a using alias.</summary>
    public static class Random
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.RequestScene(sceneName);
    }
}

namespace DG.Tweening
{
    // Only `using` lines name this namespace; a namespace needs a type to exist.
    internal static class Placeholder
    {
    }
}
