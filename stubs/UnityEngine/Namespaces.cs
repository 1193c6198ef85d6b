// Stand-in for the Unity engine: UI text, scene loading, and the audio namespace that Sounds.cs names.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// A load takes effect at the end of the frame; the host creates the new scene's objects.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// Sounds.cs names this namespace and calls nothing in it; there is no sound.
    /// </summary>
    internal static class NoSound
    {
    }
}
