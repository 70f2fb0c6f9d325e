// Stand-in for the Unity engine: prefs, application, input, screen, resources and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }

        /// <summary>
        /// Host side: every stored key and value, sorted by key.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, int>> All { get { return ints; } }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public enum SystemLanguage { English, French, German, Russian, Unknown }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Set by the host; by default the player of the system this runs on.
        /// </summary>
        public static RuntimePlatform platform = DefaultPlatform();

        internal static RuntimePlatform DefaultPlatform()
        {
            return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
                : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "ru": return SystemLanguage.Russian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
        }

        public static void OpenURL(string url) { Console.WriteLine("Application: open " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application: quit");
            Engine.SendAll("OnApplicationQuit");
            Engine.quit = true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Stable for this machine.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    /// <summary>
    /// Reads a local path at once.
    /// </summary>
    public class WWW
    {
        public readonly byte[] bytes;
        public readonly bool isDone = true;

        public WWW(string url) { bytes = File.ReadAllBytes(url); }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// Mouse and touches as the host sets them.
    /// </summary>
    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition;
        public static bool mouseButton0;
        public static readonly List<Touch> touches = new List<Touch>();

        public static bool GetMouseButton(int button) { return button == 0 && mouseButton0; }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            mouseButton0 = false;
            touches.Clear();
        }
    }

    /// <summary>
    /// Assets the host adds under their Resources paths.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path)
        {
            Object o;
            return assets.TryGetValue(path, out o) ? o : null;
        }

        public static Object Load(string path, Type type)
        {
            var o = Load(path);
            return type.IsInstanceOfType(o) ? o : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
