using UnityEngine;

namespace GlobalVariables
{
	/// <summary>
	/// The main camera's view in world units.
	/// </summary>
	public static class GetScreen
	{
		public static float height
		{
			get {
				return Camera.main.orthographicSize * 2f;
			}
		}

		public static float width
		{
			get {
				return height * Camera.main.aspect;
			}
		}

		public static float top
		{
			get {
				return Camera.main.transform.position.y + Camera.main.orthographicSize;
			}
		}
	}
}
