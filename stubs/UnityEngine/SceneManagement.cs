// Stand-in for Unity's scene loading: at the frame's end the scene is emptied and the host's
// builder for that build index fills it (Engine.Scenes).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.load_at_frame_end(sceneBuildIndex);
    }
}
