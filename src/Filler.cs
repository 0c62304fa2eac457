/*
 * Tweens the image fill to full after an optional delay, playing the star sound when the tween
 * starts.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Filler : MonoBehaviour {

	public Image Img;

	public void Fill(float time = 0.5f, float delay = 0)
	{
		Img.DOFillAmount (1, time).SetDelay(delay).SetEase (Ease.OutBack).OnStart (delegate() { 
			AudioController.PlaySound ("star");
		});
	}
}
