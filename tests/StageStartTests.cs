/*
 * Tests how stages start. For each of eight places, the stage must sit under the canvas with each
 * toy on its placeholder. The intro must end within twelve seconds with the first toy lit and
 * nothing logged to Host.Errors. A first run must play the meeting voices and go back to the map.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Place = PlaygroundController.NamesScenes;

namespace Tests
{
	public class StageStartTests
	{
		[Theory]
		[InlineData(Place.KidRoom)]
		[InlineData(Place.Kitchen)]
		[InlineData(Place.WorkRoom)]
		[InlineData(Place.ToolsHouse)]
		[InlineData(Place.Garden)]
		[InlineData(Place.Gorod)]
		[InlineData(Place.Yard)]
		[InlineData(Place.Mayak)]
		public void IntroRunsUntilTheToysAreLitAndThePlaceholdersShow(Place place)
		{
			Play.Stage(place);
			PuzzlesController stage = PuzzlesController.Instance;
			PlaygroundController pc = PlaygroundController.Instance;

			Assert.Equal(place, pc.NameScene);
			Assert.Equal(stage.spr, pc.backGround.sprite);
			Assert.Same(pc.canvas.transform, stage.transform.parent);
			// Passes when at least one layout in PlaceHolderSettings holds toy i under its
			// Holder[i] for every i.
			Assert.Contains(stage.PlaceHolderSettings, layout => Play.Toys.Select((t, i) => t.ToyOnScreen.transform.parent == layout.Holder[i]).All(x => x));
			Assert.True(Play.Toys.Select((t, i) => t.ToyOnTable.transform.parent == stage.TablePlaceHolders[i]).All(x => x));
			// The first light is still off before the intro, and on after twelve seconds.
			Assert.False(Play.Toys[0].Light.gameObject.activeSelf);

			Host.Run(12);

			Assert.True(Play.Toys[0].Light.gameObject.activeSelf);
			Assert.True(Play.Toys[0].ToyOnTable.enabled);
			Assert.True(stage.TablePlaceHolders[0].gameObject.activeInHierarchy);
			Assert.Equal(new Vector3(0, 4.25f, 0.2f), stage.transform.FindChild("Table").position);
			Assert.False(pc.AlbumIsShowed);
			Assert.Empty(Host.Errors);
		}

		[Fact]
		public void FirstRunMeetsMamaAndGoesBackToTheMap()
		{
			// With NewRun(false), loading Sample leads to the Acquaintance scene, and FirstRun is
			// expected true.
			Play.NewRun(false);
			Play.Load("Sample");
			Host.Frame();

			Assert.Equal(Place.Acquaintance, PlaygroundController.Instance.NameScene);
			Assert.True(DataManager.FirstRun);

			// The three voices follow one second apart from 1.5 seconds; two seconds after the
			// last, the map is loaded.
			Host.Run(1.5f);
			Assert.Equal("hp-1", PuzzlesController.Instance.audioSound.clip.name);
			Host.Run(1);
			Assert.Equal("mh-1", PuzzlesController.Instance.audioSound.clip.name);
			Host.Run(1);
			Assert.Equal("hp-2", PuzzlesController.Instance.audioSound.clip.name);
			Assert.Equal(new Vector3(0, -0.5f, -0.1f), PlaygroundController.Instance.Album.transform.position);

			Host.Run(2);
			Assert.Equal("GameMenu", Play.Scene);
			Assert.Empty(Host.Errors);
		}
	}
}
