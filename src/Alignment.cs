using UnityEngine;

/// <summary>
/// Keeps an object at the same place relative to the screen when ScaleDisplaySize narrows the
/// content: its x position is scaled by the same factor as its x scale.
/// </summary>
public class Alignment : MonoBehaviour {

	public void SetAlignment(float factor)
	{
		Vector3 pos = transform.localPosition;
		pos.x *= factor;
		transform.localPosition = pos;
	}
}
