/*
 * Empty virtual Says gives subclasses a hook for playing a clip; the base does nothing.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class PlayAnimationBase : MonoBehaviour {

    public virtual void Says(AudioClip aClip) {
    }
}
