// Stand-in for the Unity engine (UnityEngine.SceneManagement). Scenes are not written here: loading
// one keeps the build index asked for.
namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    public static int loaded_index = -1;

    public static void LoadScene(int sceneBuildIndex)
    {
      loaded_index = sceneBuildIndex;
    }
  }
}
