using System.Linq;
using GoogleMobileAds.Api;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FinalSceneTests
	{
		static PlayAnimationsFinalScene OpenLastScene()
		{
			Play.NewRun();
			Play.Load("LastScene");
			Host.Frame();
			return Play.Find<PlayAnimationsFinalScene>();
		}

		[Fact]
		public void TheCharactersAnimateAndTheirEventsPlaySoundsAndReorderTheRaccoon()
		{
			PlayAnimationsFinalScene final = OpenLastScene();
			Assert.Equal(new[] { "CatAnimation", "DogAnimation", "RaccoonAnimation" },
				new[] { final.CharacterAnimationCat, final.CharacterAnimationDog, final.CharacterAnimationRacconBoy }.Select(s => s.AnimationName));

			final.CharacterAnimationCat.state.FireEvent("HoorayEvent");
			final.CharacterAnimationTeacher.state.FireEvent("WhistleEvent");
			final.CharacterAnimationTeacher.state.FireEvent("Saying1Event");
			final.CharacterAnimationPanda.state.FireEvent("Applause1");
			// All four clips must be playing at the same moment, on any AudioSource in the scene,
			// so every event must have started its sound.
			Assert.True(new[] { "hp-93", "ovation_1_4s", "tc-1", "applause_1s" }.All(Play.Playing));

			MeshRenderer raccoon = final.CharacterAnimationRacconBoy.GetComponent<MeshRenderer>();
			final.CharacterAnimationRacconBoy.state.FireEvent("FirstOrder");
			// FirstOrder sets the raccoon's sorting order to 3 and SecondOrder to 6, so each event
			// is checked right after it fires.
			Assert.Equal(3, raccoon.sortingOrder);
			final.CharacterAnimationRacconBoy.state.FireEvent("SecondOrder");
			Assert.Equal(6, raccoon.sortingOrder);
		}

		[Fact]
		public void OnlyTheCatsHoorayIsHeard()
		{
			PlayAnimationsFinalScene final = OpenLastScene();

			final.CharacterAnimationDog.state.FireEvent("HoorayEvent");

			// The dog fires the same event name as the cat, and no hooray clip may start.
			Assert.False(Play.Playing("hp-93"));
		}

		[Fact]
		public void CheeseFlashesShowsThePhotoAndGoesBackToTheMap()
		{
			PlayAnimationsFinalScene final = OpenLastScene();

			final.CharacterAnimationHippo.state.FireEvent("CheeseEvent");
			Assert.True(Play.Playing("kf-2"));
			// Timing is cumulative: at 1.1 s the flash is bright and the photo still hidden. At
			// 1.7 s the photo shows while the scene is still LastScene, and by 2.7 s the map has
			// loaded.
			Host.Run(1.1f);
			Assert.True(Host.Find<SpriteRenderer>().Single(r => r.name == "Flash").color.a > 0.5f);
			Assert.False(final.foto.activeSelf);

			Host.Run(0.6f);
			Assert.True(final.foto.activeSelf);
			Assert.Equal("LastScene", Play.Scene);
			Host.Run(1);
			Assert.Equal("GameMenu", Play.Scene);
		}
	}

	public class AdTests
	{
		[Fact]
		public void AShownAdLaysTheTableOutAgainWhileTheStageRuns()
		{
			Play.Stage(PlaygroundController.NamesScenes.Gorod);
			Host.Run(10);
			Transform adZap = PlaygroundController.Instance.AdZap;
			Transform table = PuzzlesController.Instance.transform.FindChild("Table");
			// Ten seconds into the stage the table must stand away from the anchor, otherwise the
			// next assertion would pass without AdShown doing anything.
			Assert.NotEqual(table.position, adZap.position);

			AdmobAdLib.AdmobAdAgent.AdShown();
			Assert.Equal(table.position, adZap.position);

			// The anchor is moved to the origin and the controller deactivated, so an AdShown that
			// moved it anyway would be caught.
			adZap.position = Vector3.zero;
			PuzzlesController.Instance.gameObject.SetActive(false);
			AdmobAdLib.AdmobAdAgent.AdShown();
			Assert.Equal(Vector3.zero, adZap.position);
			// Only checks that Message round-trips through the event arguments.
			Assert.Equal("No fill", new AdFailedToLoadEventArgs { Message = "No fill" }.Message);
		}
	}
}
