// A plain stand-in for the Unity engine, not the engine: its scene loading.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The host's builder lays out the named scene.
    public static System.Action<string> builder;

    public static void LoadScene(string sceneName)
    {
        // Loads at once; Unity finishes a LoadScene in the next frame.
        Engine.Reset();
        builder?.Invoke(sceneName);
    }
}
