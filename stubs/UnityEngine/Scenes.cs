// Stand-in for the Unity engine's scene management (UnityEngine.SceneManagement): scenes by name and
// build index, registered by the player program with a build function; a single-mode load unloads
// every object outside the DontDestroyOnLoad scene, builds the new scene and raises sceneLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int Handle;

        public string name { get { return Handle > 0 ? SceneManager.Registered[Handle - 1].Key : Handle < 0 ? "DontDestroyOnLoad" : null; } }

        public static bool operator ==(Scene a, Scene b) { return a.Handle == b.Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.Handle != b.Handle; }
        public override bool Equals(object o) { return o is Scene && ((Scene)o).Handle == Handle; }
        public override int GetHashCode() { return Handle; }
    }

    public static class SceneManager
    {
        internal static readonly List<KeyValuePair<string, Action>> Registered = new List<KeyValuePair<string, Action>>();
        internal static readonly Scene DontDestroyOnLoadScene = new Scene { Handle = -1 };
        private static Scene _active;
        private static int _pending;
        private static AsyncOperation _pendingOperation;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;


        /// <summary>Registers a scene in build order (the player program's build settings).</summary>
        public static void RegisterScene(string name, Action build)
        {
            Registered.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static Scene GetActiveScene() { return _active; }

        internal static void Reset()
        {
            Registered.Clear();
            _active = default(Scene);
            _pending = 0;
            _pendingOperation = null;
        }

        private static int IndexOf(string name)
        {
            var index = Registered.FindIndex(p => p.Key == name || p.Key.EndsWith("/" + name));
            // A name missing from the registered list throws here, while Unity's LoadSceneAsync
            // logs an error and returns null instead.
            if (index < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return index;
        }

        public static void LoadScene(int sceneBuildIndex) { _pending = sceneBuildIndex + 1; _pendingOperation = null; }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            _pending = sceneBuildIndex + 1;
            _pendingOperation = new AsyncOperation();
            return _pendingOperation;
        }

        /// <summary>Loads a scene at once (the player's first scene).</summary>
        public static void LoadNow(string sceneName)
        {
            _pending = IndexOf(sceneName) + 1;
            ProcessPendingLoad();
        }

        internal static void ProcessPendingLoad()
        {
            if (_pending == 0) return;
            var handle = _pending;
            var operation = _pendingOperation;
            _pending = 0;
            _pendingOperation = null;
            Engine.UnloadSceneObjects();
            _active = new Scene { Handle = handle };
            Time.SceneLoaded();
            Engine.Deferred(Registered[handle - 1].Value);
            if (operation != null) operation.isDone = true;
            // Every load in this stub is single-mode, so handlers always receive
            // LoadSceneMode.Single; Unity can also load additively and then reports Additive.
            if (sceneLoaded != null) sceneLoaded(_active, LoadSceneMode.Single);
        }
    }
}
