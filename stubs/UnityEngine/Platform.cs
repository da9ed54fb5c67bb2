// Stand-in for Unity's player services (Time, Debug, Application, Screen, Input, PlayerPrefs, Handheld, WWW): backed by the host's frames, files and output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameStep;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Print("Error: " + message);
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>Env MYSTALKER_DATA, default ./save (created when needed).</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MYSTALKER_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.CurrentDirectory, "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>Done at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        /// <summary>
        /// Only prints the address, while Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("OPEN URL: " + url);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, while Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.KeyHeld(key);
    }

    public enum AndroidActivityIndicatorStyle { InversedLarge }

    public static class Handheld
    {
        /// <summary>
        /// These three do nothing, while Unity shows and hides the system spinner on mobile
        /// devices.
        /// </summary>
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.txt, one key=value a line (newlines as \n); read on first use, written by Save().</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        internal static void Forget() => values = null;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                    }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// Parses whatever string is stored, so SetString with "5" then GetInt gives 5, while Unity
        /// keeps the stored type and gives the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

        /// <summary>
        /// Only this writes the file, while Unity also saves prefs on its own when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values) sb.Append(pair.Key).Append('=').Append(pair.Value.Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n")).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    /// <summary>http://HOST/PATH reads the file HOST/PATH under env MYSTALKER_SERVER (default: server/ next to the program); done after one frame.</summary>
    public sealed class WWW
    {
        readonly int startFrame;
        readonly byte[] bytes;
        public string error { get; }
        public string text => bytes == null ? null : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public bool isDone => Engine.frame > startFrame;

        public WWW(string url)
        {
            startFrame = Engine.frame;
            Engine.Print("WWW GET " + url);
            string server = Environment.GetEnvironmentVariable("MYSTALKER_SERVER");
            if (string.IsNullOrEmpty(server)) server = Path.Combine(AppContext.BaseDirectory, "server");
            string rest = url.Contains("://") ? url.Substring(url.IndexOf("://") + 3) : url;
            int q = rest.IndexOf('?');
            // The query is dropped, so page?id=1 and page?id=2 read the same file, while Unity
            // sends it to the server.
            if (q >= 0) rest = rest.Substring(0, q);
            string file = Path.Combine(server, Uri.UnescapeDataString(rest).Replace('/', Path.DirectorySeparatorChar));
            if (File.Exists(file)) bytes = File.ReadAllBytes(file);
            else { bytes = new byte[0]; error = "404 Not Found"; }
        }
    }
}
