// Stand-in for the Unity engine (not the real thing): time, input, settings, saves, scenes and GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>One frame of the stand-in: a fixed step, scaled by timeScale.</summary>
        internal const float fixedStep = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Space, LeftArrow, RightArrow, LeftAlt }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Host.Up.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here, while Unity reports the actual screen or window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory for the process, while Unity's PlayerPrefs also
        /// holds floats and strings and writes them to disk.
        /// </summary>
        static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) { _ints[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => _ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static bool HasKey(string key) => _ints.ContainsKey(key);
        public static void DeleteKey(string key) { _ints.Remove(key); }
        public static void DeleteAll() { _ints.Clear(); }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Only records the text: position and style are ignored and nothing is drawn.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Host.Labels.Add(text); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        public static Scene GetActiveScene() => new Scene { name = Host.ActiveScene };
    }
}
