// Stand-in for the Unity engine's runtime services (UnityEngine): Time on a fixed 60 frames a second
// of game time, Input set by the player program, a fixed portrait Screen, Application, PlayerPrefs
// kept in a file under persistentDataPath, Debug (log to standard output, warnings and errors to
// standard error), Resources (files under the resources folder and prefabs the player registers)
// and Gizmos (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps engine services in static state that only the calls shown change: Time moves on only
    /// through Advance, and Input's down, up and axis values last until EndFrame clears them.
    /// PlayerPrefs reads its file once from Application.persistentDataPath and drops that cache
    /// when the path is set. Resources looks up registered prefabs first, then files under Root,
    /// and caches both.
    /// </summary>
    public static class Time
    {
        public const float FrameLength = 1f / 60f;
        private static float _levelLoadTime;

        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get { return FrameLength * timeScale; } }
        public static float timeSinceLevelLoad { get { return time - _levelLoadTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
        }

        internal static void SceneLoaded() { _levelLoadTime = time; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        private static readonly bool[] Buttons = new bool[3];
        private static readonly bool[] ButtonsDown = new bool[3];
        private static readonly bool[] ButtonsUp = new bool[3];
        private static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) { return Buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return ButtonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return ButtonsUp[button]; }
        public static bool GetKey(KeyCode key) { return Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }

        /// <summary>
        /// An unknown axis gives 0 here, unlike Unity, which throws an ArgumentException for an
        /// axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return Axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // ---- set by the player program ----

        public static void SetMouseButton(int button, bool pressed)
        {
            if (Buttons[button] == pressed) return;
            Buttons[button] = pressed;
            if (pressed) ButtonsDown[button] = true; else ButtonsUp[button] = true;
        }

        /// <summary>An axis's value for this frame (the scroll wheel's turn).</summary>
        public static void SetAxis(string axisName, float value) { Axes[axisName] = value; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && Keys.Add(key)) KeysDown.Add(key);
            if (!pressed) Keys.Remove(key);
        }


        internal static void EndFrame()
        {
            Array.Clear(ButtonsDown, 0, 3);
            Array.Clear(ButtonsUp, 0, 3);
            KeysDown.Clear();
            Axes.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>True only while the player runs the LevelEditor scene (set by the player program).</summary>
        public static bool isEditor { get; set; }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return isEditor ? RuntimePlatform.LinuxEditor : RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate;
        public static bool QuitRequested { get; private set; }

        /// <summary>
        /// The folder for saved data: PERSISTENT_DATA_PATH when set, else a folder under the user's
        /// local data. A test or run may set its own.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(_persistentDataPath))
                        _persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Game");
                }
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            // Unity's persistentDataPath cannot be set. Here setting it also makes PlayerPrefs
            // reread its file from the new folder.
            set { _persistentDataPath = value; PlayerPrefs.Reload(); }
        }

        /// <summary>Logs the address and opens nothing.</summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>
        /// Only records the request, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
                        _values[Uri.UnescapeDataString(line.Substring(0, line.IndexOf('=')))] = Uri.UnescapeDataString(line.Substring(line.IndexOf('=') + 1));
                return _values;
            }
        }

        internal static void Reload() { _values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        /// <summary>
        /// Every value is stored as text, so GetString reads an int or float key and GetFloat reads
        /// an int one. Unity's typed prefs return the default for a key of another type.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }


        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float result;
            return Values.ContainsKey(key) && float.TryParse(Values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.ContainsKey(key) ? Values[key] : defaultValue;
        }

        /// <summary>
        /// Changes reach the file only here, whereas Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)).ToArray());
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>
    /// A web request. Only this machine (loopback) can be reached: any other host fails at once,
    /// as with no network.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.IsLoopback)
            {
                error = "Cannot resolve destination host";
                return;
            }
            try
            {
                // The download finishes inside the constructor, so isDone is true at once, unlike
                // Unity, where a WWW completes over later frames.
                using (var client = new System.Net.WebClient()) text = client.DownloadString(uri);
            }
            catch (System.Net.WebException e)
            {
                error = e.Message;
            }
        }

        public string error { get; private set; }
        public string text { get; private set; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Func<GameObject>> PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Object> Files = new Dictionary<string, Object>();
        private static string _root;

        /// <summary>
        /// The resources folder: RESOURCES_PATH when set, else src/Assets/Resources found upward from
        /// the program's folder or the working folder.
        /// </summary>
        public static string Root
        {
            get
            {
                if (_root != null) return _root;
                _root = Environment.GetEnvironmentVariable("RESOURCES_PATH");
                foreach (var start in new[] { AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory })
                    for (var dir = new DirectoryInfo(start); string.IsNullOrEmpty(_root) && dir != null; dir = dir.Parent)
                        if (Directory.Exists(Path.Combine(dir.FullName, "src/Assets/Resources"))) _root = Path.Combine(dir.FullName, "src/Assets/Resources");
                return _root;
            }
        }

        /// <summary>Registers a prefab under its resource path (the player program's project assets).</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { PrefabBuilders[path] = build; }

        private static GameObject Prefab(string path)
        {
            GameObject prefab;
            if (!Prefabs.TryGetValue(path, out prefab) && PrefabBuilders.ContainsKey(path))
            {
                prefab = Engine.BuildAsset(PrefabBuilders[path]);
                prefab.name = path.Substring(path.LastIndexOf('/') + 1);
                Prefabs[path] = prefab;
            }
            return prefab;
        }

        private static Object LoadFile(string path)
        {
            Object asset;
            if (Files.TryGetValue(path, out asset)) return asset;
            var dir = Path.GetDirectoryName(Path.Combine(Root ?? ".", path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
            if (file == null) return null;
            var extension = Path.GetExtension(file).ToLowerInvariant();
            // An image becomes a placeholder sprite with the file's name and the default 100 by
            // 100 texture. Its pixels are never read, unlike Unity, which loads the image.
            if (extension == ".png" || extension == ".jpg") asset = new Sprite { name = Path.GetFileNameWithoutExtension(file) };
            else asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            Files[path] = asset;
            return asset;
        }

        private static Object Convert(Object asset, Type type)
        {
            if (asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            var go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            var sprite = asset as Sprite;
            if (sprite != null && typeof(Texture).IsAssignableFrom(type)) return sprite.texture;
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type) { return Convert((Object)Prefab(path) ?? LoadFile(path), type); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = path.TrimEnd('/');
            var found = new List<T>();
            foreach (var prefabPath in PrefabBuilders.Keys.Where(p => p.StartsWith(path + "/")).OrderBy(p => p, StringComparer.Ordinal))
            {
                var asset = Convert(Prefab(prefabPath), typeof(T)) as T;
                if (asset != null) found.Add(asset);
            }
            var dir = Path.Combine(Root ?? ".", path);
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
                {
                    var relative = file.Substring(Root.Length + 1).Replace('\\', '/');
                    var asset = Convert(LoadFile(relative.Substring(0, relative.Length - Path.GetExtension(relative).Length)), typeof(T)) as T;
                    if (asset != null) found.Add(asset);
                }
            return found.ToArray();
        }
    }
}
