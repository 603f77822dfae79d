// Stand-in for the engine's scene manager (UnityEngine.SceneManagement): a load takes effect at the
// end of the frame, with the scenes the host registered.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
		public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene { name = Engine.sceneName, buildIndex = Engine.SceneIndex(Engine.sceneName) };
	}
}
