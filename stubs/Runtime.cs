// Stand-in for the Unity engine's runtime services the game's scripts call: time, input, application,
// screen, log, player prefs, random numbers and inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Frames last 1/60 s; deltaTime is that times timeScale.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; } = 1f / 60f;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Comma, Minus, Period, Equals,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2,
    }

    /// <summary>The host holds the pressed keys; a press counts as down on the first frame it is held.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static int loadedLevel => 0;

        /// <summary>At the end of the frame the scene is destroyed and built again by the same builder.</summary>
        public static void LoadLevel(int index) => Host.reloading = true;

        /// <summary>At the end of the frame OnApplicationQuit is sent and the run ends.</summary>
        public static void Quit() => Host.quitting = true;
    }

    public static class Screen
    {
        public static int width => 640;
        public static int height => 1136;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        public static float value => (float)source.NextDouble();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
