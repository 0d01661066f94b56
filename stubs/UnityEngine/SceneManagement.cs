// Stands in for Unity's UnityEngine.SceneManagement: loads the scenes that the host registered.
using StandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}

	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
		public bool isLoaded => true;
	}

	public static class SceneManager
	{
		/// <summary>
		/// Always 1 here, even after an additive load, while Unity counts every loaded scene.
		/// </summary>
		public static int sceneCount => 1;
		public static int sceneCountInBuildSettings => Engine.SceneCount;

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Engine.LoadedScene, name = Engine.LoadedSceneName };
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Engine.RequestLoad(sceneBuildIndex, mode == LoadSceneMode.Additive);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Engine.RequestLoad(Engine.SceneIndex(sceneName), mode == LoadSceneMode.Additive);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return Engine.RequestLoad(sceneBuildIndex, mode == LoadSceneMode.Additive);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return Engine.RequestLoad(Engine.SceneIndex(sceneName), mode == LoadSceneMode.Additive);
		}
	}
}
