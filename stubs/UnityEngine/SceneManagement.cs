// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): LoadScene destroys the scene at
// the start of the next frame and builds it again with the builder that the host registers.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Set by the host: builds the named scene's objects.</summary>
        public static Action<string> builder;
        internal static string activeScene;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        public static void LoadScene(string sceneName) => EngineLoop.sceneToLoad = sceneName;
    }
}
