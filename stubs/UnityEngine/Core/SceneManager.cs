// Stand-in for the Unity engine's SceneManager: scenes by build index, each built from Resources/Scenes/N.json.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        /// <summary>
        /// Always true here, even for the default Scene, which Unity reports as not loaded.
        /// </summary>
        public bool isLoaded { get { return true; } }
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in StandInPlayer.roots()) if (!go.kept) list.Add(go);
            return list.ToArray();
        }
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { buildIndex = -1, name = "" };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>As Unity: the load happens at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { StandInPlayer.requestScene(sceneBuildIndex); }
        /// <summary>
        /// The mode is ignored, so an additive load replaces the scene as a Single load would.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation { isDone = true };
        }

        internal static void loadNow(int buildIndex)
        {
            StandInPlayer.unloadScene();
            string name = DataLoader.loadScene(buildIndex);
            active = new Scene { buildIndex = buildIndex, name = name };
            Time.levelLoaded();
            Console.WriteLine("Scene " + buildIndex + " (" + name + ") loaded");
            DataLoader.awakeScene();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void reset()
        {
            active = new Scene { buildIndex = -1, name = "" };
            sceneLoaded = null;
        }
    }
}
