/*
 * Spins the object endlessly about z, one turn every 3 seconds with ease-out; Blinck punches its
 * scale by 0.25.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class light : MonoBehaviour
{
	void Start()
	{
		transform.DORotate(Vector3.forward * 360f, 3f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic).SetLoops(-1, LoopType.Incremental);
	}

	public void Blinck()
    {
        print("asd");
		transform.DOPunchScale(Vector3.one * 0.25f,1f,1,2f);
    }
}
