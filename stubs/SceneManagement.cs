// Stand-in for the game engine's scene loading (not the engine itself): a Single load destroys every
// object not kept by DontDestroyOnLoad, then raises sceneLoaded so the host builds the scene.
// See README.md and ../shared/engine.md.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        internal SceneManagement.LoadSceneMode mode;
        public float progress { get; internal set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() => completed?.Invoke(this);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        /// <summary>HOST: the scene names in build order, for loads by index.</summary>
        public static readonly List<string> buildScenes = new List<string>();
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Load(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => Load(buildScenes[sceneBuildIndex], LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        /// <summary>Completes over the following frames, its progress rising to 1.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation { scene = sceneName, mode = mode };
            loading.Add(operation);
            return operation;
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (GameObject g in Host.objects.ToArray())
                    if (!g.destroyed && !g.transform.root.gameObject.kept) Host.DestroyNow(g);
            sceneLoaded?.Invoke(new Scene { name = sceneName, buildIndex = buildScenes.IndexOf(sceneName) }, mode);
        }

        internal static void Advance()
        {
            foreach (AsyncOperation operation in loading.ToArray())
            {
                operation.progress += 0.25f;
                if (operation.progress < 1) continue;
                loading.Remove(operation);
                Load(operation.scene, operation.mode);
                operation.Complete();
            }
        }

        internal static void Reset()
        {
            loading.Clear();
            buildScenes.Clear();
            sceneLoaded = null;
        }
    }
}
