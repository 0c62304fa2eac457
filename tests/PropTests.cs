/*
 * Drives each tappable prop with simulated taps and elapsed host time, then checks what it shows,
 * plays and moves. The props are a tree that drops a toy, a shine swap, a leaf moving away, a
 * door, the snail, the looping cook, the spinning light and the star filler. Every test loads its
 * own stage with Play.Stage and reaches the prop through Play.InStage or the PlaygroundController
 * instance.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Place = PlaygroundController.NamesScenes;

namespace Tests
{
	public class PropTests
	{
		[Fact]
		public void ClickToDropDropsItsToyWhereItCanBeTaken()
		{
			Play.Stage(Place.Garden);
			// Fourteen seconds let the stage start so the tree is active; the apple's table toy
			// stays disabled until the tree is tapped.
			Host.Run(14);
			ClickToDrop tree = Play.InStage<ClickToDrop>();
			Toy apple = Play.Toys[2];
			Assert.True(tree.enabled);
			Assert.False(apple.ToyOnTable.enabled);

			Play.Tap(tree.transform.position);
			Assert.False(tree.shine.activeSelf);
			// The drop sound is expected half a second after the tap, and the apple sits at
			// tree.pos by 1.1 seconds.
			Host.Run(0.5f);
			Assert.True(Play.Playing("padaet"));
			Host.Run(0.6f);

			Assert.Equal(tree.pos.position, apple.ToyOnTable.transform.position);
			Assert.True(apple.ToyOnTable.enabled);
			Assert.False(tree.enabled);
		}

		[Fact]
		public void ClickSwapShineSwapsTheShineOfTheTappedObject()
		{
			Play.Stage(Place.Yard);
			ClickSwapShine flower = Play.InStage<ClickSwapShine>();

			// A tap 0.6 above the centre misses the flower, so its sprite is still the old one.
			Play.Tap(flower.transform.position + new Vector3(0, 0.6f, 0));
			Assert.NotSame(flower.newShine, flower.SRender.sprite);
			Play.Tap(flower.transform.position);

			Assert.Same(flower.newShine, flower.SRender.sprite);
			Assert.Equal(Vector3.zero, flower.SRender.transform.localPosition);
		}

		[Fact]
		public void MoveObjToVector3MovesAwayAndFreesItsToy()
		{
			Play.Stage(Place.Garden);
			MoveObjToVector3 leaf = Play.InStage<MoveObjToVector3>();

			Play.Tap(leaf.transform.position);
			Assert.True(Play.Playing("kapystaShpenatLustok"));
			// The toy under the leaf becomes usable at the tap, before the leaf reaches finish
			// five seconds later.
			Assert.True(leaf.obj.GetComponent<ToyScript>().enabled);
			Host.Run(5);

			Assert.Equal(leaf.finish.position, leaf.transform.position);
		}

		[Fact]
		public void TheDoorOpensOnATapAndClosesWhenItsToyIsPlaced()
		{
			Play.Stage(Place.WorkRoom);
			Host.Run(12);
			PlayAnimation door = Play.InStage<PlayAnimation>();
			Assert.True(door.toy.enabled);
			// isClicked stays true until the door is tapped.
			Assert.True(door.isClicked);

			Play.Tap(door.transform.position);
			Assert.False(door.isClicked);
			Assert.Equal("Open", door.skeleton.AnimationName);

			Host.Run(1);
			Play.TapEachToy(1.2f);
			Assert.Equal("Close", door.skeleton.AnimationName);
		}

		[Fact]
		public void TheSnailShowsItselfOnceAndCrawlsAway()
		{
			Play.Stage(Place.Garden);
			Host.Run(14);
			PlayAnimationRavluk snail = Play.InStage<PlayAnimationRavluk>();
			Vector3 start = snail.transform.position;

			Play.Tap(start);
			Assert.Equal("hp-73", Play.Voice.clip.name);
			Assert.Equal("Show", snail.CharacterAnimation.AnimationName);
			Host.Run(1.5f);
			Assert.Equal("Move", snail.CharacterAnimation.AnimationName);
			Assert.True(snail.transform.position.x > start.x);

			// The show runs only once: a tap on the crawling snail leaves it in Move.
			Play.Tap(snail.transform.position);
			Assert.Equal("Move", snail.CharacterAnimation.AnimationName);
		}

		[Fact]
		public void MamaCooksInALoopAndSaysWhileAsked()
		{
			Play.Stage(Place.Kitchen);
			Host.Frame();
			PlayAnimationsMama mama = Play.InStage<PlayAnimationsMama>();
			SkeletonAnimation skeleton = mama.GetComponent<SkeletonAnimation>();
			string[] seen = new string[5];
			// Samples the animation once per second: four cooking steps, then the loop starts over
			// at Cooking.
			for (int i = 0; i < 5; i++)
			{
				seen[i] = skeleton.AnimationName;
				Host.Run(1);
			}
			Assert.Equal(new[] { "Cooking", "CookingEat", "CookingPepper", "CookingSalt", "Cooking" }, seen);

			mama.says = true;
			Host.Run(1);
			Assert.Equal("Say", skeleton.AnimationName);
			Host.Run(1);
			Assert.Equal("Say", skeleton.AnimationName);
			// Clearing says passes through Idle1 for one step before cooking resumes.
			mama.says = false;
			Host.Run(1);
			Assert.Equal("Idle1", skeleton.AnimationName);
			Host.Run(1);
			Assert.Equal("Cooking", skeleton.AnimationName);
		}

		[Fact]
		public void TheLightSpinsAndBlinks()
		{
			Play.Stage(Place.Kitchen);
			light circle = PlaygroundController.Instance.CircleLight;
			Host.Run(1.5f);
			Assert.True(circle.transform.rotation.eulerAngles.z > 180);

			// Blinck swells the light above scale 1 for a moment, then it is back to exactly one.
			circle.Blinck();
			Host.Run(0.2f);
			Assert.True(circle.transform.localScale.x > 1);
			Host.Run(1);
			Assert.Equal(Vector3.one, circle.transform.localScale);
		}

		[Fact]
		public void FillerFillsItsStarAfterTheDelayWithASound()
		{
			Play.Stage(Place.Kitchen);
			Filler star = PlaygroundController.Instance.StarsImg[0];

			star.Fill(0.5f, 1);
			// After Fill(0.5f, 1) the star is still empty and silent at 0.9 seconds, and full with
			// its sound by 1.6.
			Host.Run(0.9f);
			Assert.Equal(0, star.Img.fillAmount);
			Assert.False(Play.Playing("star"));

			Host.Run(0.7f);
			Assert.Equal(1, star.Img.fillAmount);
			Assert.True(Play.Playing("star"));
		}
	}
}
