/*
 * Covers the menus. The main menu must read LEVEL from PlayerPrefs and play its music at half
 * volume. The map must show which stage icons are done, which one opens, and when the restart
 * button appears. Done treats an icon as finished when the Image on its first child is enabled.
 * The map also squashes the icon of the level and opens that stage by itself over time, unless the
 * restart menu is open.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void MainMenuLoadsProgressAndPlaysMusicAtHalfVolume()
		{
			Play.NewRun();
			// Saved, then Host.Reset, so the Level of 3 seen later must come from PlayerPrefs.
			PlayerPrefs.SetInt("LEVEL", 3);
			PlayerPrefs.Save();
			Host.Reset();
			GameScenes.Install();

			Play.Load("MainMenu");
			Host.Frame();

			Assert.Equal(3, DataManager.Level);
			AudioSource music = Host.Find<AudioSource>().Single(s => s.isPlaying);
			Assert.Equal("GameBackground", music.clip.name);
			Assert.Equal(0.5f, music.volume);
		}

		[Fact]
		public void MapShowsTheStagesAndIconsOfTheLevel()
		{
			Play.NewRun(true, 2);
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			// Console output is captured while the map loads to find its log line; the finally
			// block puts it back even if loading throws.
			Console.SetOut(log);
			try
			{
				Play.Load("GameMenu");
				Host.Frame();
			}
			finally
			{
				Console.SetOut(console);
			}
			GameMenuController map = Play.Find<GameMenuController>();

			Assert.Contains("file \"Points\" isset", log.ToString());
			Assert.Equal("GameBackground", Host.Find<AudioSource>().Single(s => s.isPlaying).clip.name);
			Assert.False(map.buttonRestart.activeSelf);
			// At level 2 only house3 of these four is active.
			Assert.Equal(new[] { false, false, true, false }, new[] { map.house1, map.house2, map.house3, map.sad1 }.Select(o => o.activeSelf));
			Assert.True(Done(map.house2Image));
			Assert.Equal(map.house3ImageCheck, map.house3Image.sprite);
			Assert.True(map.house3Image.GetComponent<Button>().enabled);
			Assert.False(Done(map.house3Image));
			Assert.False(map.sad1Image.GetComponent<Button>().enabled);
		}

		[Fact]
		public void AWonGameMarksAllIconsAndShowsTheRestartButton()
		{
			Play.NewRun(true, 8);
			DataManager.SetREstart(true);
			Play.Load("GameMenu");
			Host.Frame();
			GameMenuController map = Play.Find<GameMenuController>();

			Assert.True(map.buttonRestart.activeSelf);
			Assert.True(Done(map.majakImage) && Done(map.house1Image));
			Assert.False(map.majak.activeSelf);
		}

		[Theory]
		[InlineData(4)]
		[InlineData(5)]
		public void TheIconOfTheLevelIsTheOneThatOpensAndTheOneBeforeIsDone(int level)
		{
			Play.NewRun(true, level);
			Play.Load("GameMenu");
			Host.Frame();
			GameMenuController map = Play.Find<GameMenuController>();
			Image[] icons = { map.house1Image, map.house2Image, map.house3Image, map.sad1Image, map.sad2Image, map.sad3Image, map.dvorImage };
			Sprite[] checks = { map.house1ImageCheck, map.house2ImageCheck, map.house3ImageCheck, map.sad1ImageCheck, map.sad2ImageCheck, map.sad3ImageCheck, map.dvorImageCheck };

			Assert.Equal(checks[level], icons[level].sprite);
			Assert.True(icons[level].GetComponent<Button>().enabled);
			Assert.False(Done(icons[level]));
			Assert.True(Done(icons[level - 1]));
			Assert.False(icons[level + 1].GetComponent<Button>().enabled);
			Host.Run(15.1f);
			Assert.True(icons[level].transform.localScale.y < 1);
		}

		static bool Done(Image icon) { return icon.transform.GetChild(0).GetComponent<Image>().enabled; }

		[Fact]
		public void NextStageOpensByItselfAfterTheSquash()
		{
			Play.NewRun(true, 1);
			Play.Load("GameMenu");
			GameMenuController map = Play.Find<GameMenuController>();

			// At 14.5 seconds the level-1 stage is chosen but not loaded; the icon is squashed by
			// 15.1 and Kitchen loads by 15.3.
			Host.Run(14.5f);
			Assert.Equal(1, DataManager.LevelTemp);
			Assert.Equal("GameMenu", Play.Scene);
			Assert.False(map.house2Image.GetComponent<Animator>().enabled);

			Host.Run(0.6f);
			Assert.True(map.house2Image.transform.localScale.y < 1);

			Host.Run(0.2f);
			Assert.Equal("Sample", Play.Scene);
			Assert.Equal(PlaygroundController.NamesScenes.Kitchen, PlaygroundController.Instance.NameScene);
		}

		[Fact]
		public void NoStageOpensWhileTheRestartMenuIsOpen()
		{
			Play.NewRun(true, 1);
			Play.Load("GameMenu");
			// With the restart menu open, 17 seconds pass and LevelTemp is never set.
			Play.Find<GameMenuController>().ShowMenuForRestart();

			Host.Run(17);

			Assert.Equal("GameMenu", Play.Scene);
			Assert.Equal(0, DataManager.LevelTemp);
		}
	}
}
