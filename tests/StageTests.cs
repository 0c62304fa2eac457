/*
 * Plays whole stages through taps, drags and elapsed host time. The cases are skipping the intro
 * speech, flying or dragging toys onto their shadows, the help prompt, winning into the album and
 * copying toys into it, level counting on replay, the Mayak and candy rules, the album animation
 * and the stars given by play time. Toys come from Play.Toys in index order. A placed toy is
 * judged by IsMarked and a copied one by IsMarkedCopy.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using Place = PlaygroundController.NamesScenes;

namespace Tests
{
	public class StageTests
	{
		/// <summary>
		/// The false rows cover only Kitchen, Garden and Yard, where the speech is left to end by
		/// itself.
		/// </summary>
		[Theory]
		[InlineData(Place.KidRoom, true)]
		[InlineData(Place.Kitchen, true)]
		[InlineData(Place.WorkRoom, true)]
		[InlineData(Place.Garden, true)]
		[InlineData(Place.Yard, true)]
		[InlineData(Place.Mayak, true)]
		[InlineData(Place.Kitchen, false)]
		[InlineData(Place.Garden, false)]
		[InlineData(Place.Yard, false)]
		public void ATapSkipsTheSpeechAndATapAfterTheEndDoesNothing(Place place, bool tapDuringSpeech)
		{
			Play.Stage(place);
			Host.Run(6.5f);
			AudioClip speech = Play.Voice.clip;
			Assert.True(Play.Voice.isPlaying);

			if (tapDuringSpeech)
			{
				Play.Tap(Vector3.zero);
				// Passes if the speech stopped or another clip replaced it.
				Assert.False(Play.Voice.isPlaying && Play.Voice.clip == speech);
			}

			Host.Run(5);
			Assert.True(Play.Toys[0].Light.gameObject.activeSelf);
			// Replays the same speech after the intro; a tap now must leave it playing.
			PuzzlesController.Instance.playSound(speech, true);
			Play.Tap(Vector3.zero);
			Assert.True(Play.Voice.isPlaying);
		}

		[Fact]
		public void ATapWhileTheGardenerSpeaksGoesOnToTheToys()
		{
			Play.Stage(Place.Garden);
			Host.Run(7.5f);
			Assert.Equal("gm-1", Play.Voice.clip.name);

			// Runs the tap on a worker task with a 20-second limit, so a stage that never moves on
			// fails the test instead of blocking the whole run.
			Assert.True(Task.Run(() => { Play.Tap(Vector3.zero); Host.Run(3); }).Wait(20000), "the stage hangs");

			Assert.True(Play.Toys[0].Light.gameObject.activeSelf);
		}

		[Fact]
		public void ATapAfterTheIntroEndedByItselfLeavesAFlyingToyAlone()
		{
			Play.Stage(Place.KidRoom);
			Host.Run(12);
			Toy toy = Play.Toys[1];

			Play.Tap(toy.ToyOnTable.transform.position);
			Host.Run(0.3f);
			// A tap far to the right at x 8 while the toy is still flying must not stop it
			// landing.
			Play.Tap(new Vector3(8, 0, 0));
			Host.Run(1);

			Assert.True(toy.IsMarked());
		}

		[Fact]
		public void ATappedToyFliesOntoItsShadow()
		{
			Play.Stage(Place.Kitchen);
			Host.Run(10);
			Toy toy = Play.Toys[0];
			// The toy is tilted 30 degrees so the test can check that the flight resets its
			// rotation to identity.
			toy.ToyOnTable.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 30));

			Play.Tap(toy.ToyOnTable.transform.position);
			Host.Run(1.1f);

			// On landing, the table toy is parented to its shadow and the first star moves there.
			// The light also passes to the next toy.
			Assert.True(toy.IsMarked());
			Assert.Equal(Quaternion.identity, toy.ToyOnTable.transform.rotation);
			Assert.Same(toy.ToyOnScreen.transform, toy.ToyOnTable.transform.parent);
			Assert.Equal(toy.ToyOnScreen.transform.position, PlaygroundController.Instance.Stars[0].transform.position);
			Assert.True(Play.Playing("Zvezdi"));
			Assert.Equal("hp-73", Play.Voice.clip.name);
			Assert.False(toy.Light.gameObject.activeSelf);
			Assert.True(Play.Toys[1].Light.gameObject.activeSelf);
		}

		[Fact]
		public void ADraggedToyLandsOnItsShadowAndAMissGoesBackWithNo()
		{
			Play.Stage(Place.Kitchen);
			// SetDifficulty(false) is needed before the intro ends for the drags below to move
			// toys.
			Play.Find<Difficulty>().SetDifficulty(false);
			Host.Run(10);
			Toy toy = Play.Toys[0];
			Vector3 onTable = toy.ToyOnTable.transform.position;

			// A drop far from the shadow plays no and puts the toy back on the table within 1.1
			// seconds.
			Play.Drag(onTable, new Vector3(6, 1, 0));
			Assert.True(Play.Playing("no"));
			Host.Run(1.1f);
			Assert.Equal(onTable, toy.ToyOnTable.transform.position);
			Assert.False(toy.IsMarked());

			// A drop offset by 0.4 and 0.3 from the shadow still counts as a hit.
			Play.Drag(onTable, toy.ToyOnScreen.transform.position + new Vector3(0.4f, 0.3f, 0));
			Assert.True(toy.IsMarked());

			Toy unlinked = Play.Toys[1];
			// Clearing the table toy's toy link must not stop the drop from counting.
			unlinked.ToyOnTable.toy = null;
			Play.Drag(unlinked.ToyOnTable.transform.position, unlinked.ToyOnScreen.transform.position);
			Assert.True(unlinked.IsMarked());
		}

		[Fact]
		public void TheLitToyAsksForHelpAfterItsTime()
		{
			Play.Stage(Place.Kitchen);
			// With timeHelp 3, hp-83 is not playing at 9.5 seconds but is by 10.5.
			Play.Toys[0].timeHelp = 3;
			Host.Run(9.5f);
			Assert.False(Play.Voice.isPlaying);

			Host.Run(1);
			Assert.Equal("hp-83", Play.Voice.clip.name);
			Assert.True(Play.Voice.isPlaying);
		}

		[Fact]
		public void AWonStageShowsTheAlbumAndEachToyIsCopiedIntoIt()
		{
			Play.Stage(Place.Kitchen);
			Host.Run(10);
			Play.TapEachToy(1.5f);
			PlaygroundController pc = PlaygroundController.Instance;
			// Winning hides the small banner and the ad and menu objects, shows the album and
			// raises Level to 2.
			Assert.True(ManagerGoogle.Instance.isSmallBannerHidden);
			Assert.False(pc.AdZap.gameObject.activeSelf || pc.MenuObj.activeSelf);
			Assert.True(pc.AlbumIsShowed);
			Assert.Equal(2, DataManager.Level);

			Host.Run(1.5f);
			PositionInAlbum album = pc.Album.GetComponent<PositionInAlbum>();
			// After 1.5 seconds for the album, each table toy is tapped in turn and expected
			// copied 1.2 seconds later.
			foreach (Toy toy in Play.Toys)
			{
				Play.Tap(toy.ToyOnTable.transform.position);
				Host.Run(1.2f);
				Assert.True(toy.IsMarkedCopy());
			}
			Assert.False(album.Scene2[0].activeSelf);
			Assert.True(album.Scene2[3].activeSelf && album.Scene2[4].activeSelf);
			Assert.True(Play.Playing("knopka 1-2-3"));

			// Sample is still loaded at 2.2 seconds; the map follows half a second later.
			Host.Run(2.2f);
			Assert.Equal("Sample", Play.Scene);
			Host.Run(0.5f);
			Assert.Equal("GameMenu", Play.Scene);
		}

		[Fact]
		public void ReplayingAnEarlierStageAddsNoLevel()
		{
			Play.NewRun(true, 5);
			// LevelTemp 1 is below Level 5, so the win keeps Level at 5.
			DataManager.SetLevel(1);
			Play.Load("Sample");
			Host.Run(10);
			Play.TapEachToy(1.5f);

			Assert.True(PlaygroundController.Instance.AlbumIsShowed);
			Assert.Equal(5, DataManager.Level);
		}

		[Fact]
		public void MayaksDialogToyTalksFirstAndTheLastCopyOpensLac()
		{
			Play.Stage(Place.Mayak);
			Host.Run(12);
			Toy plain = Play.Toys[0], dialog = Play.Toys[1];
			Play.Tap(plain.ToyOnTable.transform.position);
			Host.Run(1.5f);

			// The dialog toy stays unmarked until its voice hp-90 has played; then the stage is
			// won and Restart is set.
			Play.Tap(dialog.ToyOnTable.transform.position);
			Host.Run(1.5f);
			Assert.False(dialog.IsMarked());
			Assert.Equal("hp-90", Play.Voice.clip.name);
			Host.Run(2);
			Assert.True(dialog.IsMarked());
			Assert.True(DataManager.Restart);
			Assert.True(PlaygroundController.Instance.AlbumIsShowed);

			Host.Run(1.5f);
			// Copying the last toy plays hp-91, and two seconds later Lac is loaded.
			Play.TapEachToy(1.2f);
			Assert.Equal("hp-91", Play.Voice.clip.name);
			Host.Run(2);
			Assert.Equal("Lac", Play.Scene);
		}

		[Fact]
		public void TheCandyGoesToTheHippoFirstAndIsWrapped()
		{
			Play.Stage(Place.KidRoom);
			Host.Run(12);
			Toy candy = Play.Toys[0];

			// A tap sends the candy to the hippo first. It stays unmarked and is shown wrapped
			// with a matching light, and only a second tap places it.
			Play.Tap(candy.ToyOnTable.transform.position);
			Host.Run(1.1f);
			Assert.False(candy.isNotReady);
			Assert.False(candy.IsMarked());
			Assert.Equal("obgortka", candy.ToyOnTable.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("svitlo-obgortku", candy.Light.sprite.name);
			Assert.False(PuzzlesController.Instance.Hippo.GetComponent<PlayAnimationsHippoChildrenRoom>().IsWillCandy);

			Host.Run(1.1f);
			Play.Tap(candy.ToyOnTable.transform.position);
			Host.Run(1.1f);
			Assert.True(candy.IsMarked());
		}

		[Fact]
		public void TheCandyOnItsShadowFirstIsSentBack()
		{
			Play.Stage(Place.KidRoom);
			Play.Find<Difficulty>().SetDifficulty(false);
			Host.Run(12);
			Toy candy = Play.Toys[0];

			// Dropping the candy straight on its shadow is refused: isNotReady stays set, hp-12
			// plays and IsWillCandy is set.
			Play.Drag(candy.ToyOnTable.transform.position, candy.ToyOnScreen.transform.position);

			Assert.False(candy.IsMarked());
			Assert.True(candy.isNotReady);
			Assert.Equal("hp-12", Play.Voice.clip.name);
			Assert.True(PuzzlesController.Instance.Hippo.GetComponent<PlayAnimationsHippoChildrenRoom>().IsWillCandy);
		}

		[Fact]
		public void TheAlbumShowsThePlacesPageAndPhotoAndHides()
		{
			Play.Stage(Place.Garden);
			PlayAnimationAlbum album = PlaygroundController.Instance.Album.GetComponent<PlayAnimationAlbum>();
			// For Garden the album starts in 5_FillIdle, reaches FinishRun in 6, then shows
			// Scenes[3] in 6_Background at scale 50. It ends at local position (-1200, -25, -10).
			Assert.Equal("5_FillIdle", album.AlbomSkeleton.AnimationName);

			Host.Run(1.2f);
			Assert.Equal(album.FinishRun.position, album.transform.position);
			Assert.Equal("6", album.AlbomSkeleton.AnimationName);
			Assert.True(Play.Playing("List per"));

			Host.Run(1);
			Assert.Equal("6_Background", album.AlbomSkeleton.AnimationName);
			Assert.True(album.Scenes[3].activeSelf);
			Assert.Equal(new Vector3(50, 50, 1), album.transform.localScale);

			Host.Run(2);
			Assert.Equal(new Vector3(-1200, -25, -10), album.transform.localPosition);
			Assert.False(PlaygroundController.Instance.AlbumIsShowed);

			// PlayNextAnimation is expected to take effect within one frame.
			album.PlayNextAnimation("7");
			Host.Frame();
			Assert.Equal("7", album.AlbomSkeleton.AnimationName);
		}

		/// <summary>
		/// Each row is the seconds played before the win table opens and the stars given: 3 gives
		/// three, 10 two, 14 one, 16 none, and the rest stay empty.
		/// </summary>
		[Theory]
		[InlineData(3, 3)]
		[InlineData(10, 2)]
		[InlineData(14, 1)]
		[InlineData(16, 0)]
		public void TheWinTableGivesStarsByPlayTime(float seconds, int stars)
		{
			Play.Stage(Place.Kitchen);
			Host.Run(seconds);
			PlaygroundController pc = PlaygroundController.Instance;

			pc.ShowWinTable(0);
			Host.Run(1.1f);
			Assert.Equal(Vector3.zero, pc.WinScreen.transform.position);
			Assert.True(pc.WinScreenLable.activeSelf);

			Host.Run(3);
			Assert.Equal(stars, pc.StarsImg.Count(s => s.Img.fillAmount == 1));
			Assert.Equal(3 - stars, pc.StarsImg.Count(s => s.Img.fillAmount == 0));
		}
	}
}
