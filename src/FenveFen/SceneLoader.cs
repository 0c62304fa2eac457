using UnityEngine.SceneManagement;

namespace FenveFen
{
	/// <summary>
	/// Switches scenes by name through SceneManager.
	/// </summary>
	public class SceneLoader
	{
		public enum TransitionMethod
		{
			Default
		}

		static readonly SceneLoader instance = new SceneLoader();

		public static SceneLoader Instance
		{
			get {
				return instance;
			}
		}

		/// <summary>
		/// Default switches at once, so the index of a transition screen is not used.
		/// </summary>
		public void SwitchToScene(Scenes scene, TransitionMethod method = TransitionMethod.Default, int transitionIndex = -1, LoadSceneMode mode = LoadSceneMode.Single)
		{
			SceneManager.LoadScene(scene.ToString(), mode);
		}
	}
}
