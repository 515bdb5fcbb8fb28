// Stand-in for Unity's SceneManager: the load happens at the end of the frame (Engine.Step).

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}
	}
}
