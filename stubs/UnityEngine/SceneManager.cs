// Stand-in for UnityEngine.SceneManagement: a load happens at the end of the current frame, with
// the scene builder the host registered under that name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
