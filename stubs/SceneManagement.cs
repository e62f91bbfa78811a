// Stand-in for the Unity engine's scene manager: the scenes are the ones the host added to Host.
// Not Unity's code: written from the scripts' calls.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Host.scene;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Host.sceneToLoad = Host.scenes.FindIndex(s => s.name == sceneName);
    }
}
