// Stand-in for the Unity engine: time, input fed by the host, application, player prefs kept in
// a file, screen, system info, the log and resources registered by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Moves only when the host calls Advance, so it follows the frames the host feeds rather
        /// than wall-clock time, unlike Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Minus = 45, Equals = 61,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static Touch? touch;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => touch.HasValue ? 1 : 0;
        /// <summary>
        /// index is ignored because the stub holds at most one touch. With no touch set, reading
        /// touch.Value throws InvalidOperationException, where Unity throws for an index out of
        /// range.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        /// <summary>The host sets the touch of the next frame, or none.</summary>
        public static void SetTouch(Vector2 screenPosition, TouchPhase phase)
        {
            touch = new Touch { position = screenPosition, phase = phase };
            mousePosition = screenPosition;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            if (touch.HasValue && (touch.Value.phase == TouchPhase.Ended || touch.Value.phase == TouchPhase.Canceled)) touch = null;
        }

        internal static void Reset()
        {
            keysDown.Clear();
            touch = null;
            mousePosition = Vector3.zero;
        }
    }

    public enum SystemLanguage { English, Russian, German, French, Unknown }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.game";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>The language of the system the program runs on: its UI culture, which follows
        /// LANG and LC_ALL.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ru": return SystemLanguage.Russian;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
        public static string lastOpenedUrl { get; private set; }

        public static void Quit() => Engine.QuitRequested = true;

        public static void OpenURL(string url)
        {
            // Nothing is opened; the URL is only recorded and written to the log.
            lastOpenedUrl = url;
            Debug.Log("Open URL: " + url);
        }
    }

    /// <summary>Player prefs kept as JSON in a file under the persistent data path.</summary>
    public static class PlayerPrefs
    {
        private const string FILE_NAME = "playerprefs.json";
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        private static string FilePath => Path.Combine(Application.persistentDataPath, FILE_NAME);

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => GetString(key, string.Empty);
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    /// <summary>The screen; its resolution and full-screen mode are kept in the player prefs, as
    /// the engine keeps them between runs.</summary>
    public static class Screen
    {
        private const string WIDTH_KEY = "Screenmanager Resolution Width";
        private const string HEIGHT_KEY = "Screenmanager Resolution Height";
        private const string FULLSCREEN_KEY = "Screenmanager Fullscreen mode";
        private static bool m_fullScreen = true;

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi { get; set; } = 96;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions { get; set; } =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 }
        };

        public static bool fullScreen
        {
            get => m_fullScreen;
            set
            {
                m_fullScreen = value;
                PlayerPrefs.SetString(FULLSCREEN_KEY, value.ToString());
            }
        }

        /// <summary>
        /// The new size shows in width and height at once, unlike Unity, which applies the change
        /// at the end of the frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            fullScreen = fullscreen;
            PlayerPrefs.SetString(WIDTH_KEY, w.ToString());
            PlayerPrefs.SetString(HEIGHT_KEY, h.ToString());
        }

        internal static void Load()
        {
            width = int.Parse(PlayerPrefs.GetString(WIDTH_KEY, "1920"));
            height = int.Parse(PlayerPrefs.GetString(HEIGHT_KEY, "1080"));
            m_fullScreen = bool.Parse(PlayerPrefs.GetString(FULLSCREEN_KEY, "True"));
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the machine name, unlike Unity, which gives an identifier derived from the device.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(LogType.Log, message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        /// <summary>
        /// Adds a "Warning: " prefix to the text, and LogError and LogException below add their
        /// own. Unity logs the message text without such prefixes.
        /// </summary>
        public static void LogWarning(object message) => Engine.Log(LogType.Warning, "Warning: " + message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Engine.Log(LogType.Error, "Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Engine.Log(LogType.Exception, "Exception: " + exception);
    }

    /// <summary>Assets the host registers by path, as the Resources folders would hold them.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => registry[path] = asset;

        public static T Load<T>(string path) where T : Object => registry.TryGetValue(path, out var o) ? o as T : null;
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }
}
