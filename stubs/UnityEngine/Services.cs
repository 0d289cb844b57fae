// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game scripts build and run here; not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Kept in memory only; a value stored with another type reads as missing.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IEnumerable<KeyValuePair<string, object>> All =>
            values.OrderBy(pair => pair.Key, StringComparer.Ordinal).ToArray();

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        // Scene requested by LoadLevel; EngineHost.Frame loads it at the end of a frame.
        internal static string pendingLevel;

        public static string lastOpenedURL;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name) => pendingLevel = name;

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= EngineHost.Scenes.Length)
            {
                Debug.LogError("Application.LoadLevel: no scene at index " + index);
                return;
            }
            pendingLevel = EngineHost.Scenes[index];
        }

        public static void OpenURL(string url)
        {
            // Here the address is only recorded and logged; unlike Unity, nothing is opened.
            lastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static bool Quiet;

        public static void Log(object message) => Write("[log] ", message);
        public static void LogWarning(object message) => Write("[warning] ", message);
        internal static void LogError(object message) => Write("[error] ", message);

        static void Write(string prefix, object message)
        {
            if (!Quiet)
                Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set reads as 0 here, while Unity throws an ArgumentException for
        /// an axis that isn't set up.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;
        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                keysDown.Add(key);
            else
                keysDown.Remove(key);
        }

        internal static void Clear()
        {
            axes.Clear();
            keysDown.Clear();
        }
    }
}
