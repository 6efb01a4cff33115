// Stand-in for the engine's services: time, input, screen, application and scenes, saved data,
// resources, logging and URL escaping.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>One frame is one fixed step, scaled by timeScale.</summary>
        public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W, F9 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] currentTouches = new Touch[0];

        public static Vector3 mousePosition;
        public static Touch[] touches { get { return currentTouches.ToArray(); } }
        public static int touchCount { get { return currentTouches.Length; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>The host has no mouse: no button is ever down.</summary>
        public static bool GetMouseButton(int button) { return false; }
        /// <summary>
        /// Unlike Unity, which by default reports the first touch as mouse button 0, touches here
        /// never count as mouse presses.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        /// <summary>Host: presses or releases a key for the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        /// <summary>Host: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] frameTouches) { currentTouches = frameTouches; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
            currentTouches = new Touch[0];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size that the host may assign, whereas Unity's Screen.width and height are
        /// read-only and report the actual display.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, WP8Player, LinuxPlayer }

    public enum SystemLanguage
    {
        Arabic, Chinese, ChineseSimplified, ChineseTraditional, Dutch, English, French, German, Italian, Japanese,
        Korean, Polish, Portuguese, Russian, Spanish, Swedish, Turkish, Unknown
    }

    public class AsyncOperation { }

    public static class Application
    {
        /// <summary>
        /// Always Android, whatever machine runs the code, unlike Unity, which reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string loadedLevelName { get { return Runtime.LoadedScene; } }
        public static int loadedLevel { get { return Runtime.Scenes.IndexOf(Runtime.LoadedScene); } }
        /// <summary>Opened URLs, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>The machine's language, as the engine reports the device's.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "zh")
                    return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                string english = culture.Parent.EnglishName;
                return Enum.TryParse(english, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name) { Runtime.RequestLoad(name); }
        public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < Runtime.Scenes.Count ? Runtime.Scenes[index] : "#" + index); }
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
        public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only sets a flag for the host, and the process keeps running, while Unity closes the
            // player.
            Runtime.QuitRequested = true;
            Console.WriteLine("Application.Quit");
        }
    }

    /// <summary>Data saved on the device: ints, floats and strings by key, for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so nothing outlives the process, unlike Unity, which writes prefs
        /// to the device's storage.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>Every key with its value, sorted by key.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(p => p.Key, StringComparer.Ordinal).ToList(); }
    }

    /// <summary>No art is shipped: each load gives a blank placeholder named after its path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Never returns null: a path with no asset still gives a placeholder, where Unity returns
        /// null. Repeated loads of the same type and path return the same object.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object o))
            {
                o = new T();
                o.name = path;
                loaded[key] = o;
            }
            return (T)o;
        }

        internal static void Clear() { loaded.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Handheld
    {
        public static int Vibrations;
        public static void Vibrate()
        {
            Vibrations++;
            Console.WriteLine("Handheld.Vibrate");
        }
    }

    public class WWW
    {
        /// <summary>Escapes as the engine does: unreserved characters kept, spaces as "+", the rest as %XX of their UTF-8 bytes.</summary>
        public static string EscapeURL(string s)
        {
            var sb = new System.Text.StringBuilder();
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
