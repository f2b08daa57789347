// Stands in for Unity's UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode, SceneUtility): scenes come from Engine.Scenes (engine stand-in; see README).
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        /// <summary>
        /// The path here is always Assets/Scenes/&lt;name&gt;.unity, unlike Unity, which gives the
        /// scene asset's own path in the project.
        /// </summary>
        public string path { get { return SceneUtility.GetScenePathByBuildIndex(buildIndex); } }
        public bool isLoaded { get; internal set; }
        public GameObject[] GetRootGameObjects() { return Engine.Roots().ToArray(); }
        public override string ToString() { return name; }
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { buildIndex = -1, name = "" };
        private static int pending = -1;
        private static AsyncOperation pendingOp;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        public static Scene GetActiveScene() { return active; }

        internal static void ResetState()
        {
            active = new Scene { buildIndex = -1, name = "" };
            pending = -1;
            pendingOp = null;
        }

        private static int IndexOf(string sceneName)
        {
            int i = Engine.Scenes.FindIndex(s => s.Name == sceneName);
            if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return i;
        }

        public static void LoadScene(string sceneName) { int i = IndexOf(sceneName); if (i >= 0) LoadScene(i); }
        /// <summary>
        /// The mode is ignored in this stub, so Additive also unloads the current scene, unlike
        /// Unity, which keeps it loaded and adds the new one.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }

        /// <summary>Loads at the end of the current frame, as Unity does.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.Scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = sceneBuildIndex;
            pendingOp = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { int i = IndexOf(sceneName); return i >= 0 ? LoadSceneAsync(i) : null; }
        /// <summary>
        /// The mode is ignored in this stub, so an Additive async load also replaces the current
        /// scene, unlike Unity.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(sceneBuildIndex); }

        /// <summary>Progress reaches 0.9 a frame later; the scene is switched at the end of the first frame that allows activation.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.Scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            pending = sceneBuildIndex;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        /// <summary>Called by the player loop at the end of each frame.</summary>
        internal static void Tick()
        {
            if (pending < 0) return;
            if (pendingOp != null)
            {
                if (pendingOp.progressValue < 0.9f) { pendingOp.progressValue = 0.9f; return; }
                if (!pendingOp.allowSceneActivation) return;
            }
            int index = pending;
            AsyncOperation op = pendingOp;
            pending = -1;
            pendingOp = null;
            LoadNow(index);
            op?.Finish();
        }

        /// <summary>Unloads the current scene (all but DontDestroyOnLoad objects) and builds the scene of that index now.</summary>
        public static void LoadNow(int index)
        {
            Scene old = active;
            Engine.UnloadScene();
            if (old.isLoaded) Engine.Guard(() => sceneUnloaded?.Invoke(old));
            active = new Scene { buildIndex = index, name = Engine.Scenes[index].Name };
            Time.levelLoadTime = Time.time;
            Engine.Log(LogType.Log, "Loading scene " + index + " (" + active.name + ")");
            Engine.Guard(Engine.Scenes[index].Build);
            active.isLoaded = true;
            Scene loaded = active;
            Engine.Guard(() => sceneLoaded?.Invoke(loaded, LoadSceneMode.Single));
        }
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < Engine.Scenes.Count ? "Assets/Scenes/" + Engine.Scenes[buildIndex].Name + ".unity" : "";
        }
    }
}
