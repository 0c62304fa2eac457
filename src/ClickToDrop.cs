/*
 * Plays an optional click clip when this object is touched, hides its shine and tweens another
 * object to a target point. On arrival it enables that object's ToyScript and disables itself,
 * which unsubscribes from touches so later taps do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ClickToDrop : MonoBehaviour {

	public GameObject 	obj;
	public Transform 	pos;
	public Transform 	placeHolder;
	public GameObject 	shine;
	public AudioClip 	phrasaClick;

	void OnEnable()  
	{
		EasyTouch.On_TouchStart += OnTouchDown;
	}

	void OnDisable()
	{
		EasyTouch.On_TouchStart -= OnTouchDown;
	}

	void OnTouchDown(Gesture gesture)
	{
		if (gesture.pickedObject == gameObject)
		{
			if (phrasaClick != null)
			{
				AudioController.PlaySound (phrasaClick.name);
			}

			shine.SetActive (false);
			Drop ();
		}

	}
		
	public void Drop ()
	{
		obj.transform.DOMove (pos.position, 1).OnStart (delegate() { 
			obj.transform.DOScale (new Vector3 (1,1,1), 1); 
			StartCoroutine (padaet ());
		}).OnComplete (delegate() { 
			placeHolder.position = pos.position; 
			obj.transform.localPosition = Vector2.zero; 
			obj.GetComponent<ToyScript> ().enabled = true;
			this.enabled = false;
		}).SetEase (Ease.InCirc);
	}

	IEnumerator padaet()
	{
		// The drop sound waits 0.4 seconds into the one-second fall.
		yield return new WaitForSeconds (0.4f);
		AudioController.PlaySound ("padaet");
	}
}
