// Stand-in for Unity's SceneManager: loads go through the builders that the host registered with
// Engine.RegisterScene, at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        /// <summary>Progress rises to 0.9 over frames, then the scene loads and it is done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingAsync = new AsyncOperation { scene = sceneName };
            return Engine.pendingAsync;
        }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
