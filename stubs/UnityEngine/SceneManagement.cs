// Stand-in for Unity's SceneManager: the scene is loaded at the end of the frame.
using UnityEngine.Hosting;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Host.pendingScene = sceneName;
		}
	}
}
