// The engine stand-in's player loop: what the Unity player does each frame (see README).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        internal static int suspend;

        /// <summary>Raised once a frame after Update and LateUpdate; tween stand-ins advance here.</summary>
        public static event Action Frame;

        /// <summary>Raised for every line the game logs (Debug.Log*), after it is printed.</summary>
        public static event Action<LogType, string> Logged;

        /// <summary>The scene table: build index -> (name, build). The player fills it.</summary>
        public static readonly List<(string Name, Action Build)> Scenes = new List<(string Name, Action Build)>();

        /// <summary>Prefabs that Resources.Load gives with components: path -> component type names (others are blank).</summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>();

        /// <summary>Called with a prefab's components once Resources.Load has built it (the player lays it out).</summary>
        public static Action<List<Component>> PrefabBuilt;

        /// <summary>Seconds of unscaled time per Step.</summary>
        public static float FixedDeltaTime = 1f / 60f;

        /// <summary>Folder that Resources.Load reads (default: data/Resources of the player's data).</summary>
        public static string ResourcesRoot;

        /// <summary>Where the log goes (the console by default).</summary>
        public static TextWriter LogOut = Console.Out;

        /// <summary>Set when Application.Quit was called.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Internet reachability that Application reports (env GAME_OFFLINE=1 -> NotReachable).</summary>
        public static NetworkReachability Reachability = DefaultReachability();

        private static NetworkReachability DefaultReachability()
        {
            return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Runs the action on the player loop at the start of the next frame (thread-safe).</summary>
        public static void Post(Action action)
        {
            if (action != null) posted.Enqueue(action);
        }

        public static void Log(LogType type, string message)
        {
            string prefix = type == LogType.Log ? "" : type.ToString().ToUpperInvariant() + ": ";
            lock (posted) LogOut.WriteLine("[" + Time.frameCount + "] " + prefix + message);
            Logged?.Invoke(type, message);
        }

        /// <summary>Raised by Reset: stand-ins that keep a service's state in statics start afresh too.</summary>
        public static event Action Resetting;

        /// <summary>A fresh world: no objects (the live ones are disabled first, OnDisable, so what they hooked to statics is
        /// let go), time 0, PlayerPrefs reloaded from the folder; the scene table is kept.</summary>
        public static void Reset(string dataPath, string persistentDataPath)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.enabledCalled) { mb.enabledCalled = false; Messages.Call(mb, "OnDisable"); }
            foreach (GameObject go in roots.ToArray()) MarkDestroyed(go);
            roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            while (posted.TryDequeue(out _)) { }
            Coroutines.Clear();
            Invoker.Clear();
            Resources.ClearCache();
            AssetBundle.UnloadAllAssetBundles(false);
            SceneManagement.SceneManager.ResetState();
            Time.ResetClock();
            QuitRequested = false;
            Reachability = DefaultReachability();
            Application.SetPaths(dataPath, persistentDataPath);
            PlayerPrefs.Load();
            Resetting?.Invoke();
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance(FixedDeltaTime);
            while (posted.TryDequeue(out Action a)) Guard(a);

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                object r = Messages.Call(mb, "Start");
                if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, "Update");
            Invoker.Tick();
            Coroutines.Tick(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, "LateUpdate");
            Guard(() => Frame?.Invoke());
            Coroutines.Tick(true);
            FlushDestroyed();
            SceneManagement.SceneManager.Tick();
            FlushDestroyed();
        }

        /// <summary>Steps until done() is true or maxFrames have run; returns done().</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++) Step();
            return done();
        }

        /// <summary>Builds a scene's objects: entries "Type" or "Name:Type1,Type2" (see SceneBuilder.Build).</summary>
        public static List<Component> BuildScene(params string[] entries) { return SceneBuilder.Build(entries); }

        internal static void Quit()
        {
            if (QuitRequested) return;
            QuitRequested = true;
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        /// <summary>The end of the run, after Application.Quit, as Unity's quit: every object is disabled (OnDisable), then destroyed (OnDestroy), PlayerPrefs written.</summary>
        public static void Shutdown()
        {
            if (!QuitRequested) Quit();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.enabledCalled) { mb.enabledCalled = false; Messages.Call(mb, "OnDisable"); }
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            PlayerPrefs.Save();
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken) Messages.Call(mb, message, arg);
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- registry ----
        internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static void AddBehaviour(MonoBehaviour mb) { behaviours.Add(mb); }
        internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Collect(r, list);
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            if (go.destroyed) return;
            into.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Collect(c.gameObject, into);
        }

        // ---- messages on activation ----
        internal static void SyncTree(GameObject go)
        {
            if (suspend > 0) return;
            var list = new List<GameObject>();
            Collect(go, list);
            foreach (GameObject g in list)
                foreach (Component c in g.components.ToArray()) Sync(c);
        }

        /// <summary>Calls Awake/OnEnable/OnDisable as the component's state now asks.</summary>
        internal static void Sync(Component c)
        {
            if (suspend > 0 || c.destroyed || c.gameObjectRef == null || c.gameObjectRef.isAsset) return;
            bool active = c.gameObjectRef.activeInHierarchy;
            bool on = active && (!(c is Behaviour b) || b.enabled);
            if (active && !c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Messages.Call(c, "Awake");
                if (c.destroyed) return;
                on = c.gameObjectRef.activeInHierarchy && (!(c is Behaviour b2) || b2.enabled);
            }
            if (on && !c.enabledCalled)
            {
                c.enabledCalled = true;
                if (c is MonoBehaviour) Messages.Call(c, "OnEnable");
            }
            else if (!on && c.enabledCalled)
            {
                c.enabledCalled = false;
                if (c is MonoBehaviour) Messages.Call(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour mb) Coroutines.Stop(mb, x => true);
        }

        // ---- destroy ----
        internal static void Schedule(float time, Action action) { Invoker.AddAction(time, action); }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        private static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                DestroyTree(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                DestroyComponent(c);
                c.gameObjectRef?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (c.enabledCalled) { c.enabledCalled = false; Messages.Call(c, "OnDisable"); }
                if (c.awoken) Messages.Call(c, "OnDestroy");
                Coroutines.Stop(mb, x => true);
                Invoker.Cancel(mb, null);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad (scene change).</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in roots.ToArray()) if (!go.dontDestroy) DestroyNow(go);
        }
    }
}
