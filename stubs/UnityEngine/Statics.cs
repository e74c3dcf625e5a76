// Stands in for the Unity engine (Time, Input, Screen, PlayerPrefs, Application, Debug,
// SceneManager): the engine itself is not rebuilt. The host sets the input and the screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)now; } }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], heldBefore = new bool[3];

        public static Vector3 mousePosition { get; set; }

        /// <summary>The host's part: presses or releases a mouse button before the next frame.</summary>
        public static void SetMouseButton(int button, bool down) { held[button] = down; }

        public static bool GetMouseButtonDown(int button) { return held[button] && !heldBefore[button]; }
        public static bool GetMouseButtonUp(int button) { return !held[button] && heldBefore[button]; }

        internal static void EndFrame() { Array.Copy(held, heldBefore, held.Length); }

        internal static void Reset()
        {
            Array.Clear(held, 0, held.Length);
            Array.Clear(heldBefore, 0, held.Length);
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static float GetFloat(string key, float defaultValue) { float value; return floats.TryGetValue(key, out value) ? value : defaultValue; }
        public static void SetFloat(string key, float value) { floats[key] = value; }

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets"); } }

        /// <summary>A browser is not rebuilt: the address goes to the console.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static int activeScene;

        /// <summary>Set by the host: how many scenes the build holds.</summary>
        public static int sceneCountInBuildSettings { get; set; } = 1;

        public static Scene GetActiveScene() { return new Scene { buildIndex = activeScene }; }

        /// <summary>Makes that index active and destroys the old scene's objects.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            activeScene = sceneBuildIndex;
            EngineLoop.DestroyAll();
        }
    }
}
