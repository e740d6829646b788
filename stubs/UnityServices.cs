// Stand-in for the Unity engine's services: Time, Input, Debug, Application, PlayerPrefs, Resources,
// AsyncOperation, SceneManager, Screen, QualitySettings and GUI, as far as the game's scripts use
// them. Values the host sets come through Engine.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static bool s_InFixed;

        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 0.02 and read-only here; Unity lets a script set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float time => (float)s_Time;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> s_Down = new HashSet<string>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// An axis the host never set reads 0 here; Unity throws an ArgumentException for an axis
        /// not set up in its input manager.
        /// </summary>
        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float value) ? value : 0;

        /// <summary>
        /// True only in the frame after the host pressed it.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => s_Down.Contains(buttonName);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString() ?? "Null");

        public static void LogError(object message) => Engine.Write("Error: " + message);
    }

    public enum SystemLanguage
    {
        English,
        Spanish,
        Unknown
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// From the current UI culture: es Spanish, en English, otherwise Unknown.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "es":
                        return SystemLanguage.Spanish;
                    case "en":
                        return SystemLanguage.English;
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string url) => Engine.Write("Opening URL: " + url);

        public static void Quit()
        {
            foreach (Component c in Engine.s_Components.Where(c => c.m_Live).ToList())
            {
                Engine.Send(c, "OnApplicationQuit");
            }
            Engine.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the process's life; Unity writes them to disk.
        /// </summary>
        internal static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static float GetFloat(string key) => s_Values.TryGetValue(key, out object value) ? (float)value : 0;
        public static void SetFloat(string key, float value) => s_Values[key] = value;
        public static int GetInt(string key) => s_Values.TryGetValue(key, out object value) ? (int)value : 0;
        public static void SetInt(string key, int value) => s_Values[key] = value;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1 : 0;
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 here, not the real window size Unity reports.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Labels.Add(text);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads on the next frame; an unknown scene is logged as an error and gives null.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.Scenes.ContainsKey(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            Engine.QueueLoad(sceneName, operation);
            return operation;
        }
    }
}
