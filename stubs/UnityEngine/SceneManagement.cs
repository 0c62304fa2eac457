// Engine stand-in (not Unity): scene loading. The engine has no scene files: whoever hosts it builds
// a scene's objects when sceneLoaded is raised.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Raised while a scene loads; the host builds the scene's objects in it.</summary>
		public static event Action<Scene, UnityEngine.SceneManagement.LoadSceneMode> sceneLoaded;

		/// <summary>GameMenuController names the load mode as SceneManager.LoadSceneMode.Single.</summary>
		public static class LoadSceneMode
		{
			public const UnityEngine.SceneManagement.LoadSceneMode Single = UnityEngine.SceneManagement.LoadSceneMode.Single;
		}

		/// <summary>Loads at the end of the frame. Single destroys the scene's objects first.</summary>
		public static void LoadScene(string sceneName, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
		{
			Engine.pendingScene = sceneName;
			Engine.pendingMode = mode;
		}

		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

		internal static void RaiseLoaded(Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
		{
			if (sceneLoaded != null)
				sceneLoaded(scene, mode);
		}

		internal static void ClearHandlers() { sceneLoaded = null; }
	}
}
