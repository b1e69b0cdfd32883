// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): scenes are the builders that the host registers by name.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// This holds only a name, unlike Unity's Scene.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // the load happens at the end of the frame; a name never registered is not in the build and the scene stays
        public static void LoadScene(string sceneName)
        {
            if (Host.Has(sceneName))
                Host.requestedScene = sceneName;
            else
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}
