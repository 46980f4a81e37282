// Stand-in for the Unity engine's platform services: time, screen, application, saved preferences,
// system information and immediate-mode labels. The host sets the time and the system, and hears
// what the game asks of the application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static int frameCount;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        // There is no browser or process to end here: the host is told instead.
        public static Action<string> urlOpened;
        public static Action quitRequested;

        public static void OpenURL(string url) { urlOpened?.Invoke(url); }
        public static void Quit() { quitRequested?.Invoke(); }
    }

    /// <summary>Integer preferences kept in a file of key=value lines, so a save outlives the process.</summary>
    public static class PlayerPrefs
    {
        public static string filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, int> read()
        {
            var values = new Dictionary<string, int>();
            if (File.Exists(filePath))
            {
                foreach (string line in File.ReadAllLines(filePath))
                {
                    int split = line.IndexOf('=');
                    if (split > 0) values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
            }
            return values;
        }

        public static void SetInt(string key, int value)
        {
            var values = read();
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(filePath, lines);
        }

        public static int GetInt(string key)
        {
            return read().TryGetValue(key, out int value) ? value : 0;
        }

        public static bool HasKey(string key)
        {
            return read().ContainsKey(key);
        }
    }

    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

    public static class SystemInfo
    {
        public static OperatingSystemFamily operatingSystemFamily = OperatingSystemFamily.Windows;
    }

    public class GUIStyleState
    {
        public object background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>Labels drawn since the host last cleared the list.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }
}
