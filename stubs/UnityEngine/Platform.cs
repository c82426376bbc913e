// Stand-in for the Unity engine: input, screen, time, PlayerPrefs kept in a file, Resources, the
// log, vibration, quitting and the active scene. Members marked "not Unity's" are the few entry
// points through which the example does the host's part.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27,
        G = 103,
        S = 115,
        W = 119,
        X = 120
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static bool s_Button;
        static bool s_WasButton;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_Button;
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        /// <summary>
        /// GetKey answers the same as GetKeyDown: true only in the frame after PressKey, until
        /// EndFrame clears it, while Unity's GetKey stays true in every frame that the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        /// <summary>
        /// Not Unity's: the pointer in pixels and whether button 0 is held.
        /// </summary>
        public static void SetMouse(Vector3 position, bool button0)
        {
            mousePosition = position;
            s_Button = button0;
        }

        /// <summary>
        /// Not Unity's: the key is down for the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            s_Keys.Add(key);
        }

        internal static bool ButtonWentDown
        {
            get { return s_Button && !s_WasButton; }
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_WasButton = s_Button;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }

        public static float fixedDeltaTime
        {
            // Fixed and read-only here, unlike Unity, where the default is also 0.02 but scripts
            // can set the value.
            get { return 0.02f; }
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_Loaded;

        /// <summary>
        /// Not Unity's: the file that keeps the prefs between starts, one "key=value" a line.
        /// </summary>
        public static string FilePath = "playerprefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null || s_Loaded != FilePath)
                {
                    s_Values = new Dictionary<string, string>();
                    s_Loaded = FilePath;
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                                s_Values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                    }
                }
                return s_Values;
            }
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every change is written to the file at once, unlike Unity, which writes the prefs to
            // disk on PlayerPrefs.Save or when the application quits.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        /// <summary>
        /// Not Unity's: makes an asset loadable under a path.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            s_Assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return s_Assets.TryGetValue(path, out asset) ? asset as T : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            System.Console.WriteLine("Handheld.Vibrate");
        }
    }

    public static class Application
    {
        /// <summary>
        /// Not Unity's: set by Quit, for the loop that runs the frames.
        /// </summary>
        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            // Only sets the flag, and the program runs on until the frame loop reads it, unlike
            // Unity, where Quit ends the player.
            quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            return EngineLoop.s_Roots.ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
