namespace FenveFen
{
	/// <summary>
	/// The scenes that SceneLoader switches to, named as the scenes are.
	/// </summary>
	public enum Scenes
	{
		GameMenu,
		Sample,
		LastScene,
		Lac
	}
}
