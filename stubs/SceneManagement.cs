// Stand-in for Unity's scene manager, not Unity.
using System;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static Scene active;
    public static event Action<Scene> sceneLoaded;

    public static Scene GetActiveScene() => active;

    /// <summary>
    /// This loads at once, while Unity's LoadScene finishes on the next frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        Array.ForEach(Engine.live.ToArray(), Engine.Unload);
        active = new Scene { name = sceneName };
        sceneLoaded?.Invoke(active);
    }
}
