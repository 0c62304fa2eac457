/*
 * Opens the map scene, GameMenu, with chosen saved progress and screen size, and drives its
 * buttons, keys and screen-ratio layout. OpenMap resets the host again with the given size after
 * the new run, then installs the scene builders once more before loading. A button or key that
 * loads a scene replaces the controller, so a test finds the controller again after such a frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class MapTests
	{
		static GameMenuController OpenMap(int level, int width = 1920, int height = 1080)
		{
			Play.NewRun(true, level);
			Host.Reset(width, height);
			GameScenes.Install();
			Play.Load("GameMenu");
			Host.Frame();
			return Play.Find<GameMenuController>();
		}

		[Fact]
		public void RestartButtonsStartOverOrGoOn()
		{
			GameMenuController map = OpenMap(4);
			// Restart is set first, so the test can see SerPlay clear it while keeping level 4.
			DataManager.SetREstart(true);

			map.SerPlay();
			Host.Frame();
			Assert.Equal(4, DataManager.Level);
			Assert.False(DataManager.Restart);
			// The scene has reloaded, so the old controller reference is stale.
			map = Play.Find<GameMenuController>();
			Assert.Equal("GameMenu", Play.Scene);

			map.SetLevels(6);
			// Levels only rise: after 6, asking for 2 leaves the level at 6.
			map.SetLevels(2);
			Assert.Equal(6, DataManager.Level);

			map.SetRestart();
			Host.Frame();
			Assert.Equal(0, DataManager.Level);
			Assert.False(DataManager.Win);

			map = Play.Find<GameMenuController>();
			map.ShowMenuForRestart();
			Assert.True(map.menuRestart.activeSelf);
			// The second call hides the menu the first one showed.
			map.ShowMenuForRestart();
			Assert.False(map.menuRestart.activeSelf);
		}

		[Fact]
		public void SceneButtonsOpenTheirScenes()
		{
			OpenMap(5).SetLevelWin(2);
			Host.Frame();
			Host.Frame();
			// Two frames pass before the level is read, one for the button and one for the stage
			// to start. Level 2 opens the WorkRoom stage.
			Assert.Equal(2, DataManager.LevelTemp);
			Assert.Equal(PlaygroundController.NamesScenes.WorkRoom, PlaygroundController.Instance.NameScene);

			OpenMap(0).GoToLacScene();
			Host.Frame();
			Assert.Equal("Lac", Play.Scene);

			OpenMap(0).GoToLastScene();
			Host.Frame();
			Assert.Equal("LastScene", Play.Scene);
		}

		[Fact]
		public void KeysSavePointsLoadThemBackAndClearProgress()
		{
			GameMenuController map = OpenMap(3);
			map.AddPointToGameMenu();
			Assert.Equal(8, map.PointsList.Count);
			// The eighth point holds the dvor object's x as a string.
			Assert.Equal(map.dvor.transform.position.x.ToString(), map.PointsList[7].PointsElements.x);

			Host.PressKey(KeyCode.S);
			Host.Frame();
			Host.PressKey(KeyCode.O);
			Host.Frame();
			// S saves the points and O reads them back into the second list, so their x values
			// must match one for one.
			Assert.Equal(map.PointsList.Select(p => p.PointsElements.x), map.PointsList2.Select(p => p.PointsElements.x));
			Assert.Contains(map.PointsList[0].PointsElements.y, File.ReadAllText(Application.dataPath + "/Resources/Points.txt"));

			Host.PressKey(KeyCode.C);
			Host.Frame();
			Assert.Equal(0, DataManager.Level);
		}

		[Fact]
		public void NumberKeysRaiseTheLevelAndSaveIt()
		{
			OpenMap(0);
			Host.PressKey(KeyCode.Alpha4);
			Host.Frame();
			// Alpha4 gives level 3, and the value is written to the prefs file as a tab-separated
			// "LEVEL" line.
			Assert.Equal(3, DataManager.Level);
			Assert.Contains("LEVEL\t3", File.ReadAllLines(Application.dataPath + "/PlayerPrefs.txt"));

			Host.PressKey(KeyCode.Alpha2);
			Host.Frame();
			// A lower key does not lower the level.
			Assert.Equal(3, DataManager.Level);
		}

		[Fact]
		public void LevelsKeyTogglesThePanelAndDoesNothingWithoutOne()
		{
			GameMenuController map = OpenMap(0);
			Host.PressKey(KeyCode.M);
			Host.Frame();
			Assert.True(map.panelkaLevels.activeSelf);

			map.panelkaLevels = null;
			Host.PressKey(KeyCode.M);
			Host.Frame();
			// With the panel field null, pressing M must log no error.
			Assert.Empty(Host.Errors);
		}

		[Theory]
		[InlineData(1440, 1080, "LineDots43")]
		[InlineData(1920, 1080, "LineDots169")]
		[InlineData(1728, 1080, "LineDots1610")]
		public void EachRatioShowsItsDotGuide(int width, int height, string guide)
		{
			GameMenuController map = OpenMap(0, width, height);

			Assert.Equal(guide, map.lineDots.name);
			Assert.Equal(new[] { guide }, Host.Find<ListDots>().Where(d => d.gameObject.activeSelf).Select(d => d.name));
		}

		[Theory]
		[InlineData(1800, 1080)]
		[InlineData(2400, 1080)]
		public void OtherRatiosLeaveTheGuidesAsTheSceneHasThem(int width, int height)
		{
			Play.NewRun();
			Host.Reset(width, height);
			GameScenes.Install();
			// Added after Install, this handler runs after the scene is built, since event
			// handlers run in subscription order. It turns LineDots43 on as well.
			SceneManager.sceneLoaded += (scene, mode) => Host.Find<ListDots>().First(d => d.name == "LineDots43").gameObject.SetActive(true);
			Play.Load("GameMenu");

			// At 1.67 and 2.22 no guide is switched off, so both stay on and the controller keeps
			// LineDots169.
			Assert.Equal(new[] { "LineDots43", "LineDots169" }, Host.Find<ListDots>().Where(d => d.gameObject.activeSelf).Select(d => d.name));
			Assert.Equal("LineDots169", Play.Find<GameMenuController>().lineDots.name);
		}

		[Theory]
		[InlineData(1440, 0.8f)]
		[InlineData(1920, 1f)]
		public void FourByThreeScreensNarrowTheListedObjects(int width, float scale)
		{
			GameMenuController map = OpenMap(0, width);

			Assert.Equal(new Vector3(scale, 1, 1), map.buttonRestart.transform.localScale);
			// At 1440 wide the x scale is 0.8, so the restart button's x goes from 8.5 to 6.8,
			// checked to three decimals.
			Assert.Equal(8.5f * scale, map.buttonRestart.transform.localPosition.x, 3);
			Assert.Equal(scale, map.house1.transform.parent.localScale.x);
		}

		[Fact]
		public void DotsShowUpToTheStageBeforeTheLevel()
		{
			OpenMap(3);
			ListDots dots = Host.Find<ListDots>().Single(d => d.gameObject.activeSelf);

			// At level 3 the first two dot lists show and the third stays hidden.
			Assert.True(dots.DotsList1.Concat(dots.DotsList2).All(d => d.activeSelf));
			Assert.All(dots.DotsList3, d => Assert.False(d.activeSelf));
		}
	}
}
