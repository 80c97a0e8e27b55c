// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built from EngineLoop.SceneTable (name -> root component).
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public string name => sceneName;
		public string path => "Assets/Scenes/" + sceneName + ".unity";
		public bool isLoaded => sceneName != null;
		public bool IsValid() => sceneName != null;
		public int buildIndex => EngineLoop.SceneTable.Keys.ToList().IndexOf(sceneName);
		public GameObject[] GetRootGameObjects() => EngineLoop.roots.Select(t => t.gameObject).Where(g => !g.destroyed && !g.dontDestroyOnLoad).ToArray();
		public static bool operator ==(Scene a, Scene b) => a.sceneName == b.sceneName;
		public static bool operator !=(Scene a, Scene b) => a.sceneName != b.sceneName;
		public override bool Equals(object o) => o is Scene s && s == this;
		public override int GetHashCode() => sceneName?.GetHashCode() ?? 0;
	}

	public static class SceneManager
	{
		internal static string activeSceneName = "";
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		public static int sceneCount => 1;
		public static int sceneCountInBuildSettings => EngineLoop.SceneTable.Count;
		public static Scene GetActiveScene() => new Scene(activeSceneName);
		public static Scene GetSceneByName(string name) => new Scene(name);
		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			var old = GetActiveScene();
			EngineLoop.LoadScene(sceneName, mode);
			if (mode == LoadSceneMode.Single && old.name != activeSceneName)
			{
				sceneUnloaded?.Invoke(old);
				activeSceneChanged?.Invoke(old, GetActiveScene());
			}
		}
		public static void LoadScene(int sceneBuildIndex) => LoadScene(EngineLoop.SceneTable.Keys.ElementAt(sceneBuildIndex));
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => EngineLoop.LoadSceneAsync(sceneName, mode);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(EngineLoop.SceneTable.Keys.ElementAt(sceneBuildIndex));
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}
		public static bool SetActiveScene(Scene scene) { activeSceneName = scene.name; return true; }

		internal static void Loaded(string name, LoadSceneMode mode) => sceneLoaded?.Invoke(new Scene(name), mode);
	}
}
