// Stand-in for Unity's scene manager (not Unity itself): scenes are not written here, so loading one
// records and logs the scene asked for.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            Debug.Log($"LoadScene: {sceneName}");
        }

        public static Scene GetActiveScene() => active;
    }
}
