// Stand-in for UnityEngine.SceneManagement.SceneManager: no scene files here; loading a scene gives an empty one, reported loaded.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("Scene loaded (empty stand-in scene): " + sceneName);
        }
    }
}
