// Stand-in for Unity's core services (not Unity itself): Time, Debug, Application, SystemInfo,
// Screen, Resources with its assets, Mathf and Random, for a headless run.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            unscaledTime += seconds;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>Set false by a host that wants a quiet console.</summary>
        public static bool enabled = true;

        public static void Log(object message) { if (enabled) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (enabled) Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public static class Application
    {
        /// <summary>The environment variable that names the save folder.</summary>
        public const string DataPathVariable = "GAME_DATA_PATH";

        /// <summary>
        /// Unlike Unity, which picks a folder for each platform, this path is read from the
        /// environment variable on each call, and when that is unset or empty it falls back to
        /// .local/share/cooking-game under the user's profile folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "cooking-game");
                return path;
            }
        }

        public static string identifier = "game.cooking";
        public static string version = "1.0";
        public static bool isPlaying = true;

        /// <summary>Set when the game asks to quit; the host ends its loop on it.</summary>
        public static bool quitRequested;

        public static void Quit() { quitRequested = true; }

        public static void CaptureScreenshot(string fileName)
        {
            // Unlike Unity, which saves a PNG image of the game view, this writes a zero-byte file
            // of that name into the save folder.
            File.WriteAllBytes(Path.Combine(persistentDataPath, fileName), new byte[0]);
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Unlike Unity's hardware-based identifier, this gives the machine's name, so every run on
        /// the same computer shares one value.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Unlike Unity, where the size is read-only and follows the real window, these are plain
        /// fields fixed at 1280 by 720 unless a host sets them.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>A blank placeholder: the game's art is not part of the source.</summary>
    public class Sprite : Object { }

    /// <summary>A blank placeholder: the game's sounds are not part of the source.</summary>
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class Resources
    {
        /// <summary>The Resources folder copied next to the built game.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        static readonly System.Collections.Generic.Dictionary<string, Object> loaded = new System.Collections.Generic.Dictionary<string, Object>();

        /// <summary>Loads once per path and type and keeps the asset, as the engine does.</summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object asset) || asset == null) loaded[key] = asset = LoadAsset(path, type);
            return asset;
        }

        static Object LoadAsset(string path, Type type)
        {
            if (type == typeof(Sprite)) return new Sprite { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            if (type == typeof(GameObject))
            {
                string view = Path.Combine(Root, path + ".json");
                return File.Exists(view) ? Views.Load(view, Path.GetFileName(path)) : null;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string file = Path.Combine(Root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike Unity, which frees the asset, this does nothing, and the cached copy in the
        /// loaded table stays in place.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int i) { return Math.Abs(i); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>An int from min up to, but not including, max; min when max is not above it.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

        public static float value { get { return (float)rng.NextDouble(); } }
    }
}
