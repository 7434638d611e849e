// Stand-in for the Unity engine's Time, Application, Input and PlayerPrefs: only the members the game's
// scripts call. PlayerPrefs are kept in memory and written to the file the host names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1;

        /// <summary>Scaled: a frame of 1/60 s times timeScale (in FixedUpdate, the fixed step).</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; private set; }
        /// <summary>Not scaled.</summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }

        internal static void Advance(float frame)
        {
            realtimeSinceStartup += frame;
            deltaTime = frame * scale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1;
            deltaTime = time = realtimeSinceStartup = 0;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static int levelCount { get { return Engine.levelCount; } }
        public static int targetFrameRate { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }

        public static void Quit() { Console.WriteLine("[application] Quit: the game would close now"); }

        public static void OpenURL(string url) { Console.WriteLine("[application] OpenURL: would open " + url); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string file;

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        /// <summary>One line a key: type, key and value, tab separated.</summary>
        public static string Text()
        {
            return string.Concat(values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t"
                                                    + Convert.ToString(p.Value, CultureInfo.InvariantCulture) + "\n"));
        }

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, Text());
        }

        /// <summary>Forgets all keys, then reads the file, if there is one, and saves there from now on.</summary>
        internal static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t');
                if (f.Length != 3) continue;
                if (f[0] == "int") values[f[1]] = int.Parse(f[2], CultureInfo.InvariantCulture);
                else if (f[0] == "float") values[f[1]] = float.Parse(f[2], CultureInfo.InvariantCulture);
                else values[f[1]] = f[2];
            }
        }
    }
}
