// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): no scene files exist.
// LoadScene, at the end of the frame, destroys what DontDestroyOnLoad did not keep, names the active
// scene, and has the host build the new scene's objects (EngineHost.Scenes).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
