/*
 * Drives a Spine skeleton through a chain of one-shot animations on track 0. Start caches the
 * SkeletonAnimation, subscribes OnEnd to its state's End event and starts Cooking. Each time a
 * clip ends, OnEnd picks the next one: Cooking, CookingEat, CookingPepper, CookingSalt and back to
 * Cooking. Whenever says is set, it branches to Say instead.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class PlayAnimationsMama: MonoBehaviour {
	public enum Locations {KidRoom, Kitchen, WorkRoom, ToolsHouse, Garden, Gorod, Yard, Mayak}

	public enum NamesAnimations {
		None,
		Check,
		Cooking,
		CookingEat,
		CookingPepper,
		CookingSalt,
		HandWaveCycle,
		HandWaveShort,
		Idle1,
		Idle2,
		Idle3,
		Sad,
		Say,
		SayCycle,
		Walk
	}

	/// <summary>
	/// Cached once in Start; OnEnd uses it to queue every later clip.
	/// </summary>
	SkeletonAnimation CharacterAnimation;

	public Locations location;
	public NamesAnimations animation;
	/// <summary>
	/// Read only when a clip ends, so changing it takes effect after the current clip finishes.
	/// </summary>
	public bool says;


	void Start() { // выполняется при старте уровня
		CharacterAnimation = GetComponent<SkeletonAnimation>();
		// Subscribing before the first SetAnimation makes sure the end of that first clip is
		// handled.
		CharacterAnimation.state.End += OnEnd;
		// Clips are set without looping; the chain advances only through OnEnd.
		CharacterAnimation.state.SetAnimation (0, NamesAnimations.Cooking.ToString (), false);

	}

	/// <summary>
	/// Names are compared with the enum's ToString, so the skeleton's animation names must match
	/// the enum members exactly. A clip whose name matches no branch, such as Walk or Idle2, queues
	/// nothing and the chain stops.
	/// </summary>
	void OnEnd(TrackEntry trackEntry) { // выполняется после завершения анимации
		if (trackEntry.animation.name == NamesAnimations.Cooking.ToString()) { // Gets the name of a TrackEntry
			if (says) {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.Say.ToString(), false);
			} else {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.CookingEat.ToString(), false);
			}
		} else if (trackEntry.animation.name == NamesAnimations.CookingEat.ToString()) {
			if (says) {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.Say.ToString(), false);
			} else {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.CookingPepper.ToString(), false);
			}
		} else if (trackEntry.animation.name == NamesAnimations.CookingPepper.ToString()) {
			if (says) {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.Say.ToString(), false);
			} else {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.CookingSalt.ToString(), false);
			}
		} else if (trackEntry.animation.name == NamesAnimations.CookingSalt.ToString() || trackEntry.animation.name == NamesAnimations.Idle1.ToString()) {
				if (says) {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.Say.ToString (), false);
			} else {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.Cooking.ToString (), false);
			}
		} else if (trackEntry.animation.name == NamesAnimations.Say.ToString()) {
			if (says) {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.Say.ToString (), false);
			} else {
				CharacterAnimation.state.SetAnimation (0, NamesAnimations.Idle1.ToString (), false);
			}
		}
	}
}
