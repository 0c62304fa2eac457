/*
 * Drives the draggable piece on the table through EasyTouch events. A touch on this object plays a
 * click sound and raises its sorting order and its shine's by 3. In Difficulty mode the piece then
 * tweens to a target by itself and raises OnOverShadow on arrival; otherwise focus is set, held
 * touches drag it and release raises OnOverShadow with its index. SwimBackOnTable tweens it home,
 * after which fun lowers both sorting orders by 3 again, and SetWinPosition parks it under a
 * target and sets winner, which blocks further touches.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class ToyScript : MonoBehaviour
{
	private int index;
	public bool focus;
	private Transform TableTr;
	public bool winner;
	public GameObject shine;
	public Vector3 Vector3ScaleTouch;
	public Toy toy;
	public GameObject Vector3PointMove;
	public AudioClip phrasaClick;
	public delegate void CallBack(int indx);
	/// <summary>
	/// Static, so it is shared by every ToyScript; listeners tell pieces apart by the index passed.
	/// </summary>
	public static event CallBack OnOverShadow;

	void Start()
	{
		// Overrides any inspector value with (1,1,1).
		Vector3ScaleTouch = new Vector3(1f,1f,1f);
	}

	public int etIndex()
	{
		return index;
	}

	public void SetIndex(int Index)
	{
		index = Index;
	}

	/// <summary>
	/// OnDisable reads DataManager.Difficulty again, so the value must be the same at both times
	/// for the drag handlers to be removed; On_TouchDown is routed to OnTouchMove.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_TouchStart += OnTouchDown;

        if (!DataManager.Difficulty)
        {
            EasyTouch.On_TouchUp += OnTouchUp;
            EasyTouch.On_TouchDown += OnTouchMove;
        }
	}

	void OnDisable()
	{
		EasyTouch.On_TouchStart -= OnTouchDown;

        if (!DataManager.Difficulty)
        {
            EasyTouch.On_TouchUp -= OnTouchUp;
            EasyTouch.On_TouchDown -= OnTouchMove;
        }
	}

	/// <summary>
	/// EasyTouch reports every touch to every subscriber, so only touches that picked this object
	/// count, and a winner ignores them.
	/// </summary>
	void OnTouchDown(Gesture gesture)
	{
		if(gesture.pickedObject == gameObject)
		{
			if(winner)
			{
				return;
			}
			if (phrasaClick != null)
			{
				AudioController.PlaySound(phrasaClick.name);
			}
			else
			{
				AudioController.PlaySound("Ikonka");
			}
			// Stops any running tween, such as a return to the table, before the piece moves
			// again.
			transform.DOKill();
			SpriteRenderer temp = GetComponent<SpriteRenderer>();
			// Lifts the piece and its shine above neighbours; fun takes the same 3 off when it
			// returns.
			temp.sortingOrder += 3;
			SpriteRenderer tempShine = shine.GetComponent<SpriteRenderer>();
			tempShine.sortingOrder += 3;
			// In Difficulty mode the piece travels on its own for one second and fun2 raises
			// OnOverShadow at the end; with the album shown the target is the album slot for this
			// index, a not-ready toy goes to fixed (4,-2.25,0) instead.
			if(DataManager.Difficulty)
			{
				if(PlaygroundController.Instance.AlbumIsShowed)
				{
					Vector3PointMove = getNewPosition(etIndex());
				}
				
                if (toy == null)
				{
					transform.DOMove(Vector3PointMove.transform.position, 1f).OnComplete(fun2);
				}
				else if (toy.isNotReady)
				{
					transform.DOMove(new Vector3(4f, -2.25f, 0f), 1f).OnComplete(fun2);
				}
				else 
				{
					//прячем тень игрушки, которая находится на столе
					if (toy.IsMarked())
						{
							toy.ToyOnScreen.gameObject.GetComponent<SpriteRenderer>().enabled = false;
							toy.ToyOnScreen.shadow.SetActive(false);
						}
					transform.DOMove(Vector3PointMove.transform.position, 1f).OnComplete(fun2);
				}			
			}
			// For an already marked toy both the outline sprite and its shadow object are hidden,
			// in either mode.
			if(toy != null && toy.IsMarked())
			{
				toy.ToyOnScreen.gameObject.GetComponent<SpriteRenderer>().enabled = false;
				toy.ToyOnScreen.shadow.SetActive(false);
			}
			
			if(!winner)
			{
				focus = true;
			}			
		}
	}
	
	/// <summary>
	/// Picks the album slot list for the current scene and returns the entry at index, which must
	/// be in range; a scene not listed returns null.
	/// </summary>
	private GameObject getNewPosition(int index)
	{
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.KidRoom)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene1[index];
		}
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.Kitchen)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene2[index];
		}
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.WorkRoom)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene3[index];
		}
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.Garden)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene4[index];
		}
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.Gorod)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene5[index];
		}
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.ToolsHouse)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene6[index];
		}
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.Yard)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene7[index];
		}
		if(PlaygroundController.Instance.NameScene == PlaygroundController.NamesScenes.Mayak)
		{
			return PlaygroundController.Instance.Album.GetComponent<PositionInAlbum>().Scene8[index];
		}
		return null;
	}

    public void fun2()
    {
        if (OnOverShadow != null)
            OnOverShadow(index);
    }

	/// <summary>
	/// Fires on any touch release; focus limits it to the piece being dragged, which raises the
	/// event once and then drops focus.
	/// </summary>
	void OnTouchUp(Gesture gesture)
	{
        if (focus)
        {
            if (OnOverShadow != null)
                OnOverShadow(index);

            focus = false;
        }
    }

    void OnTouchMove(Gesture gesture)
    {
        if (focus)
        {
            if (toy != null && toy.IsMarked())
            {
                toy.ToyOnScreen.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
            // Converts the touch to a world point at distance 9 from the camera, and the piece
            // jumps there directly with no tween.
            Vector3 position = gesture.GetTouchToWorldPoint(9);
            transform.position = position;
        }
    }

	public Vector3 GetPosition()
	{
		return transform.position;
	}

	public Transform GetTransform()
	{
		return transform;
	}

	/// <summary>
	/// The parent becomes the piece's home, since SwimBackOnTable tweens to local zero under the
	/// current parent.
	/// </summary>
	public void SetPosition(Transform parent, float time = 0)
	{
		TableTr = parent;
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
	}

	public void SetWinPosition(Transform parent, float time = 0)
	{
		transform.parent = parent;
		// The local z of -0.1 sets the piece just in front of the outline it is parented to.
		transform.localPosition = Vector3.forward * -0.1f;
		winner = true;
	}

	public void SwimBackOnTable(Vector3 scl, float time = 0)
	{
		print("SwimBackOnTable");
		transform.DOKill();
		transform.DOLocalMove(Vector3.zero, time).OnComplete(fun);
	}

	void fun()
	{
		SpriteRenderer temp = GetComponent<SpriteRenderer>();
		temp.sortingOrder -= 3;
		SpriteRenderer tempShine = shine.GetComponent<SpriteRenderer>();
		tempShine.sortingOrder -= 3;
	}
}
