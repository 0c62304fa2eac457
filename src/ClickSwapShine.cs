/*
 * Listens for touch starts and, when the touched object is this one, swaps the target renderer's
 * sprite and recentres it on its parent.
 */
using UnityEngine;

public class ClickSwapShine : MonoBehaviour
{
    public Sprite newShine;
    public SpriteRenderer SRender;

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
        if (gesture.pickedObject == this.gameObject)
        {
            SRender.sprite = newShine;
            SRender.gameObject.transform.localPosition = Vector3.zero;
        }
    }
}
