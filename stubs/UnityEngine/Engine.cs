// Stand-in for the Unity engine's player loop (UnityEngine): the registry of live objects, the
// lifecycle messages found by name (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationQuit, OnMouseEnter and OnMouseExit for the collider under the pointer), coroutines,
// destruction at the end of the frame and the frame step on game time. The player program calls
// Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly HashSet<Component> Awoken = new HashSet<Component>();
        private static readonly HashSet<Component> Started = new HashSet<Component>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> Messages = new Dictionary<string, MethodInfo>();
        private static List<Component> _deferred;
        private static GameObject _hovered;

        /// <summary>True while a prefab is being built: its objects are assets, outside every scene.</summary>
        internal static bool BuildingAsset;

        internal static void Register(GameObject go) { Objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return Objects.Where(g => !g.Destroyed).ToList(); }

        /// <summary>The top objects of the loaded scene and then of the DontDestroyOnLoad scene.</summary>
        public static GameObject[] RootObjects()
        {
            return Objects.Where(g => !g.Destroyed && g.transform.parent == null)
                .OrderBy(g => g.scene == SceneManager.DontDestroyOnLoadScene).ToArray();
        }

        /// <summary>Builds a prefab: no lifecycle message reaches its objects.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            var was = BuildingAsset;
            BuildingAsset = true;
            try { return build(); }
            finally { BuildingAsset = was; }
        }

        /// <summary>
        /// Runs a build of objects as a scene load does: fields are set first, then Awake and OnEnable
        /// reach every new component.
        /// </summary>
        public static void Deferred(Action build)
        {
            var outer = _deferred;
            _deferred = new List<Component>();
            List<Component> added;
            try { build(); }
            finally { added = _deferred; _deferred = outer; }
            foreach (var component in added)
                if (!component.Destroyed && component.gameObject.activeInHierarchy) Activate(component);
        }

        internal static void ComponentAdded(Component component)
        {
            if (component.gameObject.IsAsset) return;
            if (_deferred != null) _deferred.Add(component);
            else if (component.gameObject.activeInHierarchy) Activate(component);
        }

        internal static bool HasAwoken(Component component) { return Awoken.Contains(component); }

        internal static void Activate(Component component)
        {
            if (component.gameObject.IsAsset) return;
            if (_deferred != null && _deferred.Contains(component)) return;
            if (Awoken.Add(component)) SendMessage(component, "Awake");
            var behaviour = component as Behaviour;
            if (behaviour != null && behaviour.enabled && !component.Destroyed && component.gameObject.activeInHierarchy)
                SendMessage(component, "OnEnable");
        }

        internal static void Deactivate(Component component)
        {
            var behaviour = component as Behaviour;
            if (behaviour != null && behaviour.enabled && Awoken.Contains(component)) SendMessage(component, "OnDisable");
            foreach (var coroutine in Coroutines.Where(c => c.Owner == component)) coroutine.Finished = true;
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            var key = type.FullName + "." + message;
            MethodInfo method;
            if (Messages.TryGetValue(key, out method)) return method;
            for (var t = type; t != null && method == null; t = t.BaseType)
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            Messages[key] = method;
            return method;
        }

        /// <summary>Calls the named message on the component if its class has it.</summary>
        public static bool SendMessage(Component component, string message)
        {
            var method = FindMessage(component.GetType(), message);
            if (method == null) return false;
            try
            {
                var result = method.Invoke(component, null);
                var routine = result as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)component, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static IEnumerable<Behaviour> LiveBehaviours()
        {
            return Objects.Where(g => !g.Destroyed && g.activeInHierarchy)
                .SelectMany(g => g.Components.OfType<Behaviour>()).Where(b => b.enabled && !b.Destroyed).ToList();
        }

        /// <summary>One frame of the player loop on game time.</summary>
        public static void Step()
        {
            SceneManager.ProcessPendingLoad();
            Time.Advance();
            foreach (var behaviour in LiveBehaviours())
                if (behaviour.isActiveAndEnabled && !behaviour.Destroyed && Started.Add(behaviour)) SendMessage(behaviour, "Start");
            UpdateHover();
            foreach (var behaviour in LiveBehaviours())
                if (behaviour.isActiveAndEnabled && Started.Contains(behaviour)) SendMessage(behaviour, "Update");
            RunCoroutines(false);
            foreach (var behaviour in LiveBehaviours())
                if (behaviour.isActiveAndEnabled && Started.Contains(behaviour)) SendMessage(behaviour, "LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            Input.EndFrame();
        }

        /// <summary>
        /// The nearest collider under the pointer, seen through the main camera, gets OnMouseEnter;
        /// the one it left gets OnMouseExit.
        /// </summary>
        private static void UpdateHover()
        {
            var colliders = Objects.Where(g => !g.Destroyed && g.activeInHierarchy).SelectMany(g => g.Components.OfType<Collider>()).ToList();
            var camera = colliders.Count > 0 ? Camera.main : null;
            GameObject over = null;
            if (camera != null)
            {
                var point = camera.ScreenToWorldPoint(Input.mousePosition);
                over = colliders.Where(c => c.bounds.Contains(new Vector3(point.x, point.y, c.bounds.center.z)))
                    .OrderBy(c => c.transform.position.z).Select(c => c.gameObject).FirstOrDefault();
            }
            if (over == _hovered) return;
            if (_hovered != null && !_hovered.Destroyed) SendToBehaviours(_hovered, "OnMouseExit");
            _hovered = over;
            if (over != null) SendToBehaviours(over, "OnMouseEnter");
        }

        private static void SendToBehaviours(GameObject go, string message)
        {
            foreach (var behaviour in go.Components.OfType<MonoBehaviour>().ToList()) SendMessage(behaviour, message);
        }

        /// <summary>
        /// Sends OnApplicationQuit to every live behaviour, then destroys every object, as the engine
        /// does on quit.
        /// </summary>
        public static void Quit()
        {
            foreach (var behaviour in Objects.Where(g => !g.Destroyed).SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToList())
                SendMessage(behaviour, "OnApplicationQuit");
            foreach (var go in Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Starts over with no objects and no scenes, as a new run of the player does: every object
        /// is destroyed (OnDisable, OnDestroy) and the registered scenes are forgotten.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            Objects.Clear();
            Coroutines.Clear();
            PendingDestroys.Clear();
            Awoken.Clear();
            Started.Clear();
            _hovered = null;
            SceneManager.Reset();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            var coroutine = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                coroutine.Finished = true;
                return coroutine;
            }
            Coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine coroutine, IEnumerator routine)
        {
            foreach (var c in Coroutines.Where(c => c.Owner == owner && (c == coroutine || (routine != null && c.Routine == routine))))
                c.Finished = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in Coroutines.Where(c => c.Owner == owner)) c.Finished = true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in Coroutines.ToList())
            {
                if (coroutine.Finished || coroutine.Owner.Destroyed || !coroutine.Owner.gameObject.activeInHierarchy)
                {
                    coroutine.Finished = true;
                    continue;
                }
                if (coroutine.IsReady(endOfFrame)) Advance(coroutine);
            }
            Coroutines.RemoveAll(c => c.Finished);
        }

        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.Finished)
            {
                var top = coroutine.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutine.Finished = true;
                    return;
                }
                if (!moved)
                {
                    coroutine.Stack.Pop();
                    if (coroutine.Stack.Count == 0) coroutine.Finished = true;
                    continue;
                }
                var nested = top.Current as IEnumerator;
                if (nested != null)
                {
                    coroutine.Stack.Push(nested);
                    continue;
                }
                coroutine.Wait(top.Current);
                return;
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            var due = PendingDestroys.Where(p => p.Value <= Time.time + 1e-6f).ToList();
            PendingDestroys.RemoveAll(due.Contains);
            foreach (var pending in due) DestroyNow(pending.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.Destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var t in go.transform.SelfAndDescendants().Reverse().ToList()) DestroyOne(t.gameObject);
                if (go.transform.parent != null) go.transform.SetParent(null, false);
                return;
            }
            var component = obj as Component;
            if (component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                if (component.gameObject.activeInHierarchy) Deactivate(component);
                if (Awoken.Contains(component)) SendMessage(component, "OnDestroy");
                component.Destroyed = true;
                component.gameObject.Components.Remove(component);
                return;
            }
            obj.Destroyed = true;
        }

        private static void DestroyOne(GameObject go)
        {
            if (go.Destroyed) return;
            var active = go.activeInHierarchy;
            foreach (var component in go.Components.ToList())
            {
                if (active) Deactivate(component);
                if (Awoken.Contains(component)) SendMessage(component, "OnDestroy");
                component.Destroyed = true;
                Awoken.Remove(component);
                Started.Remove(component);
            }
            go.Destroyed = true;
            Objects.Remove(go);
        }

        /// <summary>Destroys every object outside the DontDestroyOnLoad scene (a single-mode scene load).</summary>
        internal static void UnloadSceneObjects()
        {
            foreach (var go in Objects.Where(g => g.transform.parent == null && g.scene != SceneManager.DontDestroyOnLoadScene).ToList())
                DestroyNow(go);
            PendingDestroys.Clear();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal bool Finished;
        private object _waitingOn;
        private int _resumeFrame;
        private float _resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
            Stack.Push(routine);
        }

        internal void Wait(object instruction)
        {
            _waitingOn = instruction;
            _resumeFrame = Time.frameCount + 1;
            var seconds = instruction as WaitForSeconds;
            if (seconds != null) _resumeTime = Time.time + seconds.Seconds;
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (_waitingOn is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (_waitingOn is WaitForSeconds) return Time.time >= _resumeTime - 1e-5f;
            var other = _waitingOn as Coroutine;
            if (other != null) return other.Finished;
            var operation = _waitingOn as AsyncOperation;
            if (operation != null) return operation.isDone;
            var custom = _waitingOn as CustomYieldInstruction;
            if (custom != null) return !custom.keepWaiting;
            return Time.frameCount >= _resumeFrame;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
