// Engine stand-in (not Unity): the UI components the scripts touch.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour { }
}
