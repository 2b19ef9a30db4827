// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, Resources,
// PlayerPrefs, Debug, SystemInfo and the device enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Plain settable fields, where Unity's Time values are read-only properties filled by the
        /// engine.
        /// </summary>
        public static float time;
        public static float deltaTime;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>No finger and no key on the host: the console passes taps on as messages.</summary>
    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool GetMouseButton(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(string key) { return false; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// A fixed height in a plain field, unlike Unity's, which reports the current screen.
        /// </summary>
        public static int height = 960;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum RuntimePlatform { IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    /// <summary>Reads the Resources folder next to the program; a text file comes back as a TextAsset.</summary>
    public static class Resources
    {
        /// <summary>
        /// Unity looks the path up without its extension among built-in assets; this stub needs the
        /// exact file name, extension included, and wraps any file as text.
        /// </summary>
        public static Object Load(string path)
        {
            string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return System.IO.File.Exists(file) ? new TextAsset(System.IO.File.ReadAllText(file)) : null;
        }
    }

    public static class Application
    {
        internal static string s_loaded_level_name = "";
        public static string loadedLevelName { get { return s_loaded_level_name; } }
        /// <summary>
        /// Fixed answers: never the editor and always Android, whatever the host is.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>As Unity: the scene changes at the start of the next frame.</summary>
        public static void LoadLevel(string name) { Engine.request_level(name); }
        public static void Quit() { Console.WriteLine("[Application] quit"); Engine.quit_requested = true; }
        /// <summary>
        /// Only prints the URL; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[Application] open URL " + url); }
    }

    public enum iPhoneGeneration
    {
        Unknown, iPhone4,
    }

    public static class iPhone
    {
        public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "host-device";
        public static string deviceModel = "host";
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Kept in memory; written as plain text (key TAB kind TAB value, a line) to the file named by the
    /// setting PLAYERPREFS_PATH (default PlayerPrefs.txt) on Save, read back at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, KeyValuePair<string, string>> s_values;

        public static string path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; }
        }

        private static Dictionary<string, KeyValuePair<string, string>> values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, KeyValuePair<string, string>>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split(new[] { '\t' }, 3);
                        if (parts.Length == 3) s_values[parts[0]] = new KeyValuePair<string, string>(parts[1], unescape(parts[2]));
                    }
                return s_values;
            }
        }

        private static string escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n"); }
        private static string unescape(string s) { return s.Replace("\\n", "\n").Replace("\\\\", "\\"); }

        private static void set(string key, string kind, string value) { values[key] = new KeyValuePair<string, string>(kind, value); }
        private static string get(string key, string kind)
        {
            return values.TryGetValue(key, out KeyValuePair<string, string> v) && v.Key == kind ? v.Value : null;
        }

        public static void SetInt(string key, int value) { set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { set(key, "string", value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int default_value)
        {
            string v = get(key, "int");
            return v == null ? default_value : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float default_value)
        {
            string v = get(key, "float");
            return v == null ? default_value : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string default_value) { return get(key, "string") ?? default_value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { s_values = new Dictionary<string, KeyValuePair<string, string>>(); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, KeyValuePair<string, string>> e in values)
                lines.Add(e.Key + "\t" + e.Value.Key + "\t" + escape(e.Value.Value));
            File.WriteAllLines(path, lines);
        }
    }
}
