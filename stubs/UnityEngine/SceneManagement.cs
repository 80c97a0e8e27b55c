// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built from EngineLoop.SceneTable (name -> root component).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => EngineLoop.LoadScene(sceneName);
		// loads at the start of the next frame
		public static AsyncOperation LoadSceneAsync(string sceneName) => EngineLoop.LoadSceneAsync(sceneName);
	}
}
