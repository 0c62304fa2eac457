/*
 * On a touch that picks this object, plays a sound, hides the optional shine, moves the object and
 * enables the ToyScript on the linked obj.
 */
using UnityEngine;
using DG.Tweening;
public class MoveObjToVector3 : MonoBehaviour {
	private bool back;
	public GameObject obj;
	public Transform finish;
	public GameObject shine = null;

	/// <summary>
	/// Touch subscription lives only while enabled, so a disabled object ignores touches.
	/// </summary>
	void OnEnable(){
		EasyTouch.On_TouchStart += OnTouchDown;
	}
	void OnDisable()
	{
		EasyTouch.On_TouchStart -= OnTouchDown;

	}
	void OnTouchDown( Gesture gesture)
	{
		print (gesture.pickedObject +" == "+ this.gameObject);
		if (gesture.pickedObject == this.gameObject) 
		{
			AudioController.PlaySound ("kapystaShpenatLustok");
			if (shine != null)
				shine.SetActive (false);
			MoveTo ();
			obj.GetComponent<ToyScript>().enabled = true;
		}
	}
	public void MoveTo(){
		print ("MoveTo");
		// Without finish, successive calls alternate +1 and −1 on x, so the object shuttles
		// between two spots a second at a time.
		if (finish != null) {
			transform.DOMove (new Vector3 (finish.position.x, finish.position.y, finish.position.z), 5f);
		} else {
			if (!back) {
				back = true;
				transform.DOMove (new Vector3 (transform.position.x + 1f, transform.position.y, transform.position.z), 1f);
			} else {
				back = false;
				transform.DOMove (new Vector3 (transform.position.x - 1f, transform.position.y, transform.position.z), 1f);
			}
		}
	}
}
