/*
 * Checks the progress rules of DataManager. Values written in one run are read back after
 * Host.Reset and LoadData, and the Level and LevelTemp setters never lower a value. It also covers
 * when AddLevel counts, and what RestartGame and Init keep or clear. Each test starts from
 * Play.NewRun, because xUnit builds a new instance, and so runs the constructor, for every test.
 */
using UnityEngine;
using Xunit;

// The engine stand-in and the game's statics are global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class ProgressTests
	{
		public ProgressTests()
		{
			Play.NewRun();
		}

		[Fact]
		public void ProgressIsReadBackFromTheFileInTheNextRun()
		{
			DataManager.SetLevel(3);
			DataManager.Level = 5;
			DataManager.SetREstart(true);

			Host.Reset();
			// Level 7 is set on purpose: the assert below expects 5, so LoadData replaces the
			// value instead of raising it as the setter does.
			DataManager.Level = 7;
			DataManager.LoadData();

			Assert.Equal(5, DataManager.Level);
			Assert.Equal(3, DataManager.LevelTemp);
			Assert.True(DataManager.FirstRun);
			Assert.True(DataManager.Restart);
			Assert.True(DataManager.Win);
		}

		[Fact]
		public void LevelSettersOnlyRaise()
		{
			DataManager.Level = 4;
			// 2 is lower than 4, so it is ignored; the same holds for LevelTemp 1 after 3.
			DataManager.Level = 2;
			DataManager.LevelTemp = 3;
			DataManager.LevelTemp = 1;

			Assert.Equal(4, DataManager.Level);
			Assert.Equal(3, DataManager.LevelTemp);
		}

		[Fact]
		public void AddLevelOnlyWhileTheHighestStageIsPlayed()
		{
			DataManager.Level = 3;
			DataManager.SetLevel(3);
			DataManager.AddLevel();
			Assert.Equal(4, DataManager.Level);

			// LevelTemp 1 no longer matches Level 4, so AddLevel leaves Level alone.
			DataManager.SetLevel(1);
			DataManager.AddLevel();
			Assert.Equal(4, DataManager.Level);
		}

		[Fact]
		public void RestartGameKeepsLevelAndWinOnlyWhenFalse()
		{
			DataManager.Level = 6;
			DataManager.SetREstart(true);
			DataManager.SetFirstRun(false);

			// RestartGame(false) keeps Level and Win, clears Restart and sets FirstRun;
			// RestartGame(true) below resets Level to 0 and Win to false.
			DataManager.RestartGame(false);
			Assert.Equal(6, DataManager.Level);
			Assert.True(DataManager.Win);
			Assert.False(DataManager.Restart);
			Assert.True(DataManager.FirstRun);

			DataManager.RestartGame(true);
			Assert.Equal(0, DataManager.Level);
			Assert.False(DataManager.Win);
		}

		[Fact]
		public void ClearErasesProgressButKeepsLevelTempAndRestart()
		{
			DataManager.Level = 5;
			DataManager.SetLevel(4);
			DataManager.SetREstart(true);

			DataManager.Init();

			Assert.Equal(0, DataManager.Level);
			Assert.False(DataManager.Win);
			Assert.False(DataManager.FirstRun);
			Assert.Equal(4, DataManager.LevelTemp);
			Assert.True(DataManager.Restart);
		}
	}
}
