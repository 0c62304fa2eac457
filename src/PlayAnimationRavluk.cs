/*
 * On its first picking touch, the character voices a language-specific clip through the puzzle
 * controller's HippoScript, plays Show once, then loops Move while tweening to finish over fifteen
 * seconds. The clicked flag blocks any later touches.
 */
using UnityEngine;
using DG.Tweening;
using Spine;
using Spine.Unity;


public class PlayAnimationRavluk : MonoBehaviour {
	private bool back;
	public enum NamesAnimations{
		Idle, Move, Show
	}
	public SkeletonAnimation CharacterAnimation;
	public bool clicked;
	public Transform finish;
	public AudioClip phratheClick;
	void Awake(){
		initSounds ();
	}
	private void initSounds() {
		// The clip path depends on the current language name; the as cast yields null when the
		// loaded asset is missing or not an AudioClip.
		phratheClick = Resources.Load("Sounds/Multilanguage/" + Languages.GetLanguageName() + "/hp-73") as AudioClip;
	}
	void OnEnable(){
		EasyTouch.On_TouchStart += OnTouchDown;
	}
	void OnDisable()
	{
		EasyTouch.On_TouchStart -= OnTouchDown;

	}
	void OnTouchDown( Gesture gesture)
	{
		if (clicked)
			return;
		if (gesture.pickedObject == this.gameObject) 
		{
			PuzzlesController.Instance.HippoScript.Says (phratheClick);
			Show ();
			clicked = true;

		}
	}
	public void Show(){
		CharacterAnimation.state.SetAnimation (0, NamesAnimations.Show.ToString (), false);
		CharacterAnimation.state.End += OnEnd;

    }
	public void OnEnd(TrackEntry trackEntry){
		// Only the end of Show starts the move; OnEnd then unsubscribes itself so later animation
		// ends are ignored.
		if (trackEntry.animation.name == NamesAnimations.Show.ToString ()) {
			CharacterAnimation.state.SetAnimation (0, NamesAnimations.Move.ToString (), true);
			MoveTo ();
			CharacterAnimation.state.End -= OnEnd;
		}
	}
	public void MoveTo(){
		print ("asda");
		transform.DOMove (new Vector3 (finish.position.x, finish.position.y, finish.position.z), 15f).OnComplete(()=>{});
	}
}
