// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): scenes come from the build list
// that the host sets (Engine.BuildScenes); a load happens at the end of the frame, and sceneLoaded is
// where the host makes the new scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        string sceneName;
        int index;

        internal Scene(string sceneName, int index)
        {
            this.sceneName = sceneName;
            this.index = index;
        }

        public string name { get { return sceneName; } }
        public int buildIndex { get { return index; } }

        /// <summary>
        /// The root objects in hierarchy order, inactive ones and those kept by DontDestroyOnLoad
        /// included.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            return Engine.Objects.FindAll(go => go.transform.parent == null).ToArray();
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return Engine.ActiveScene;
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(Engine.BuildIndexOf(sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }

        /// <summary>
        /// The load takes Engine.SceneLoadTime; progress rises meanwhile.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.PendingLoad = new AsyncOperation { BuildIndex = Engine.BuildIndexOf(sceneName) };
            return Engine.PendingLoad;
        }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            if (sceneLoaded != null)
            {
                sceneLoaded(scene, LoadSceneMode.Single);
            }
        }
    }
}
