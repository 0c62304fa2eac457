/*
 * Target outline for a toy: it reports its world position and sprite bounds size for hit tests and
 * can be parented to a given transform. Each frame it forces its Renderer to cast and receive
 * shadows.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ToyShadowScript : MonoBehaviour
{
    public GameObject shadow;
	private int index;

	void Start()
	{

	}

	int GetIndex()
	{
		return index;
	}

	public void SetIndex(int Index)
	{
		index = Index;
	}

	/// <summary>
	/// World-space size of the sprite bounds, or zero without a SpriteRenderer; a zero size makes
	/// the strict hit tests in Toy collapse to a single point, so they never hit.
	/// </summary>
	public Vector2 GetSize()
	{
		if (gameObject.GetComponent<SpriteRenderer>()!=null)
		{
			Vector2 s = new Vector2(gameObject.GetComponent<SpriteRenderer>().bounds.size.x,gameObject.GetComponent<SpriteRenderer>().bounds.size.y);
			return s;
		}
		else 
		{
			return Vector2.zero;
		}
	}

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public void SetPosition(Transform parent, float time = 0)
	{
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
	}

    /// <summary>
    /// Reasserts both settings every frame; the object must have a Renderer.
    /// </summary>
    private void Update()
    {
        if (gameObject.GetComponent<Renderer>().shadowCastingMode != ShadowCastingMode.On)
        {
            gameObject.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        if(gameObject.GetComponent<Renderer>().receiveShadows == false)
        {
            gameObject.GetComponent<Renderer>().receiveShadows = true;
        }
    }
}
