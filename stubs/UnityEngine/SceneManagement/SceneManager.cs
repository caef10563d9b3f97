// Stand-in for Unity's UnityEngine.SceneManagement API, written for this project. Scenes are known
// by name; a scene's content is not written, so a loaded scene holds what code puts in it. A load
// takes effect at the start of the next frame, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        public int handle { get; internal set; }
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => SceneManager.IsLoaded(handle);
        public bool IsValid() => handle != 0;
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return Object.FindObjectsOfType<GameObject>(true).Where(go => go.transform.parent == null && go.sceneHandle == h).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene other) => handle == other.handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;
        private const string FirstSceneName = "Untitled";

        private static readonly List<Scene> loaded = new List<Scene>();
        private static readonly List<string> buildIndices = new List<string>();
        private static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        private static int nextHandle = 1;
        private static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static SceneManager() => Reset();

        public static int sceneCount => loaded.Count;

        public static Scene GetActiveScene() => active;
        public static bool SetActiveScene(Scene scene)
        {
            if (!IsLoaded(scene.handle)) return false;
            Scene previous = active;
            active = scene;
            activeSceneChanged?.Invoke(previous, scene);
            return true;
        }
        public static Scene GetSceneByName(string name) => loaded.FirstOrDefault(s => s.name == name);
        public static Scene GetSceneAt(int index) => loaded[index];

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// Here any name loads and gets a build index from the order names are first loaded. Unity
        /// refuses a scene that is not in its build settings and logs an error.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Add((sceneName, mode, null));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            pending.Add((sceneName, mode, operation));
            return operation;
        }
        /// <summary>
        /// The scene is unloaded and the operation completed before this returns, even when it is
        /// the last loaded scene. Unity unloads over later frames and does not unload the last
        /// loaded scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Scene scene = GetSceneByName(sceneName);
            if (scene.IsValid()) Unload(scene);
            operation.Complete();
            return operation;
        }

        internal static bool IsLoaded(int handle) => handle == DontDestroyOnLoadHandle || loaded.Any(s => s.handle == handle);

        internal static Scene GetSceneByHandle(int handle)
            => handle == DontDestroyOnLoadHandle
                ? new Scene { handle = DontDestroyOnLoadHandle, name = "DontDestroyOnLoad", buildIndex = -1 }
                : loaded.FirstOrDefault(s => s.handle == handle);

        internal static void ProcessPendingLoads()
        {
            var requests = pending.ToList();
            pending.Clear();
            foreach (var (name, mode, operation) in requests)
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (Scene old in loaded.ToList()) Unload(old);
                }
                if (!buildIndices.Contains(name)) buildIndices.Add(name);
                var scene = new Scene { handle = nextHandle++, name = name, buildIndex = buildIndices.IndexOf(name) };
                loaded.Add(scene);
                if (mode == LoadSceneMode.Single) SetActiveScene(scene);
                // The time since level load is reset for additive loads too. Unity resets it only
                // when a non-additive load finishes.
                Time.timeSinceLevelLoad = 0f;
                operation?.Complete();
                sceneLoaded?.Invoke(scene, mode);
            }
        }

        private static void Unload(Scene scene)
        {
            foreach (GameObject root in scene.GetRootGameObjects()) Object.DestroyImmediate(root);
            loaded.RemoveAll(s => s.handle == scene.handle);
            sceneUnloaded?.Invoke(scene);
        }

        internal static void Reset()
        {
            loaded.Clear();
            pending.Clear();
            active = new Scene { handle = nextHandle++, name = FirstSceneName, buildIndex = 0 };
            loaded.Add(active);
        }
    }
}
