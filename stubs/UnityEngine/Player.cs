// Stand-in for the rest of Unity's player API (part of the engine stand-in): time, screen, input,
// sound, animation, prefs, application and the Android bridge, only as far as the scripts call them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    /// <summary>Fed by the host each frame.</summary>
    public static class Input
    {
        static Touch[] current = new Touch[0];
        static Vector3 lastPosition;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Touch[] touches
        {
            get => current;
            internal set { current = value; if (value.Length > 0) lastPosition = value[0].position; }
        }
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        /// <summary>Touch 0, or where the last touch was.</summary>
        public static Vector3 mousePosition => lastPosition;
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays nothing; a clip counts as playing until Stop or until its length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        public bool isPlaying => playing && clip is not null && (loop || Time.time - startTime < clip.length);
        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() => playing = false;
    }

    /// <summary>Runs no clips: triggers are recorded, and the host sends the clips' events.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void Save() { }
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>Host: the app's data folder, four levels below the device's storage.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "player" + Environment.ProcessId, "Android", "data", "game", "files");
        /// <summary>Host: what the game asked the device to open and to capture.</summary>
        public static readonly List<string> openedURLs = new List<string>(), screenshots = new List<string>();

        /// <summary>At the end of the frame the scene's objects go, but for those kept with DontDestroyOnLoad.</summary>
        public static void LoadLevel(int index) => Host.levelToLoad = index;
        public static void OpenURL(string url) => openedURLs.Add(url);
        public static void CaptureScreenshot(string filename) => screenshots.Add(filename);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Stand-in for a Java object on the device: every call is recorded, none goes anywhere.</summary>
    public class AndroidJavaObject
    {
        /// <summary>Host: class, method and arguments of every call that reached the device.</summary>
        public static readonly List<(string className, string method, object[] args)> calls = new List<(string, string, object[])>();
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => calls.Add((className, methodName, args));
        public void CallStatic(string methodName, params object[] args) => calls.Add((className, methodName, args));

        public T GetStatic<T>(string fieldName)
        {
            calls.Add((className, fieldName, new object[0]));
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
