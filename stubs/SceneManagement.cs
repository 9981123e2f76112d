// Stand-in for Unity's scene manager, not Unity: on sceneLoaded the host builds that scene.
using System;
using System.Linq;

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

    public static void LoadScene(string sceneName)
    {
        Engine.live.ToList().ForEach(Engine.Unload);
        active = new Scene { name = sceneName };
        sceneLoaded?.Invoke(active);
    }
}
