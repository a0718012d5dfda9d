// Stand-in for UnityEngine.SceneManagement.SceneManager: no scene files here; loading a scene gives the placeholder of its objects, Resources "Scenes/NAME" (a "#prefab" text), when the data has one, else an empty scene; the last scene's objects go.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static GameObject loaded;

        public static void LoadScene(string sceneName)
        {
            if (loaded != null) Object.DestroyImmediate(loaded);
            GameObject scene = Resources.Load("Scenes/" + sceneName) as GameObject;
            loaded = scene == null ? null : (GameObject)Object.Instantiate(scene);
            if (loaded != null) loaded.name = scene.name;
            Debug.Log("Scene loaded (" + (loaded == null ? "empty stand-in scene" : "placeholder " + scene.name) + "): " + sceneName);
        }
    }
}
