/*
 * Drives a Spine skeleton through an Open then Close sequence with optional voice clips, hiding a
 * shine effect and enabling a toy when an animation ends. Awake prepares the skeleton without
 * overwriting; PlayAnim reinitializes it and hooks the state's Start and End events. A mouse click
 * calls PlayAnim only while isClicked is set.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;

public class PlayAnimation : MonoBehaviour {
    /// <summary>
    /// skeletonAnimationName records which of these was last queued; PlayAnimClose checks it is
    /// Open before closing.
    /// </summary>
    public enum skeletonAnimationNames {
        Close = 0,
        Open = 1,
        None = 2
    };

    public AudioClip phrathe;
    public AudioClip phrathe2;
    public bool isClicked;
    public DOTweenAnimation shine_animation;
    public SkeletonAnimation skeleton;
    public ToyScript toy;
    public skeletonAnimationNames skeletonAnimationName;

    private void Awake() {
        if (skeleton) skeleton.Initialize(false);
    }

    public void PlayAnim(string nameAnimation = "") {
        skeleton.Initialize(true);
        skeleton.state.End += OnEnd;
        skeleton.state.Start += OnStart;

        // With a current animation name, Open is queued only if that name is not already Open;
        // with no name, Open is queued unconditionally. Both paths clear isClicked so further
        // clicks do nothing.
        if (skeleton.AnimationName != null) {
            if (skeleton.AnimationName != "Open") {
                skeletonAnimationName = skeletonAnimationNames.Open;
                skeleton.state.AddAnimation(0, "Open", false, 0);
                shine_animation.DORewind();
                shine_animation.gameObject.SetActive(false);

                if (phrathe != null) {
                    AudioController.PlaySound(phrathe.name);
                }
                isClicked = false;
            }
        }
        else {
            skeletonAnimationName = skeletonAnimationNames.Open;
            skeleton.state.AddAnimation(0, "Open", false, 0);
            shine_animation.DORewind();
            shine_animation.gameObject.SetActive(false);
            isClicked = false;
            if (phrathe != null) {
                AudioController.PlaySound(phrathe.name);
            }
        }
    }

    public void PlayAnimClose(string nameAnimation = "") {
        // Closes only when asked for "Close" by name and the last queued animation was Open, so
        // early or repeated calls are ignored.
        if (nameAnimation == "Close" && skeletonAnimationName==skeletonAnimationNames.Open)
        {
            skeletonAnimationName = skeletonAnimationNames.Close;
            skeleton.state.AddAnimation(0, "Close", false, 0);

            if (phrathe2 != null)
            {
                AudioController.PlaySound(phrathe2.name);             
            }
        }
    }

    public void OnStart(TrackEntry trackEntry) {
        shine_animation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs when a track entry on the state ends, so the toy is enabled once the queued animation
    /// completes.
    /// </summary>
    public void OnEnd(TrackEntry trackEntry) {
        if (toy != null && !toy.enabled) {
            toy.enabled = true;
        }

        shine_animation.gameObject.SetActive(false);
    }

	void OnMouseDown()
	{
		if (isClicked) {
			PlayAnim();
		}

	}
}
