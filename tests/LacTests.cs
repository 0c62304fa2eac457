/*
 * Plays the Lac colouring scene by driving the pointer across the 40 x 40 texel picture and
 * reading the shown texture's pixels back. A stroke presses once, moves through brush centres one
 * frame at a time, and can hold the release back. Holding it lets a test see the paint before
 * release judges it. Easy mode expects the whole picture rubbed, normal the right half, and hard
 * the two quarters left transparent at start. A finished page shows half-transparent paint, and
 * 2.6 s later the album turns to "2_Lak" and painting resumes. Eight finished pages lead to
 * LastScene.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using Test;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The Lac scene's picture is 40 x 40 texels on a 4 x 4 collider at the origin, brush radius 5.</summary>
	public class LacTests
	{
		static Test2 OpenLac(TypeMode mode)
		{
			Play.NewRun();
			Play.Load("Lac");
			Test2 painter = Play.Find<Test2>();
			// The mode is set before the first frame that runs the painter.
			painter.mode = mode;
			Host.Frame();
			return painter;
		}

		/// <summary>
		/// (x+1)/10 - 2 places texel 0 at -1.9 and texel 39 at 2.0, the far edge of a 4-unit
		/// picture centred on the origin.
		/// </summary>
		static Vector3 Texel(int x, int y) { return new Vector3((x + 1) / 10f - 2, (y + 1) / 10f - 2, 0); }

		static Texture2D Shown(Test2 painter) { return painter.GetComponent<SpriteRenderer>().sprite.texture; }

		/// <summary>Drags the pointer through the texels in order, steps no longer than the brush.</summary>
		static void Stroke(IEnumerable<(int x, int y)> path, bool press = true, bool release = true)
		{
			foreach ((int x, int y) in path)
			{
				if (press)
					Host.PointerDown(Texel(x, y));
				// Only the first point presses; later points are moves of the same drag.
				press = false;
				Host.PointerMove(Texel(x, y));
				Host.Frame();
			}
			if (release)
			{
				Host.PointerUp();
				Host.Frame();
			}
		}

		/// <summary>Rows of brush centres from (x0, y0), every other row back the other way.</summary>
		static IEnumerable<(int, int)> Rows(int x0, int y0, int[] xs, int[] ys)
		{
			// Odd rows run the x list backwards, so the step between rows stays one row apart
			// instead of jumping back across the picture.
			for (int r = 0; r < ys.Length; r++)
				foreach (int x in r % 2 == 0 ? xs : xs.Reverse())
					yield return (x0 + x, y0 + ys[r]);
		}

		/// <summary>
		/// Eight centres 5 texels apart, equal to the brush radius, so an 8 x 8 serpentine of 64
		/// points covers the 40 texels each way.
		/// </summary>
		static readonly int[] Whole = { 0, 5, 10, 15, 20, 25, 30, 35 };

		[Fact]
		public void RubbingTheWholePictureRevealsItThenTheNextPageComes()
		{
			Test2 painter = OpenLac(TypeMode.easy);
			Stroke(Rows(0, 0, Whole, Whole));

			Assert.False(painter.isActive);
			Assert.Equal(0.5f, Shown(painter).GetPixel(10, 10).a);
			Host.Run(2.6f);
			Assert.Equal("2_Lak", painter.AlbomSkeleton.GetComponent<SkeletonAnimation>().AnimationName);
			Assert.True(Play.Playing("List per"));
			Assert.True(painter.isActive);
			Assert.Equal(0, Shown(painter).GetPixel(10, 10).a);
		}

		[Fact]
		public void AfterTheEighthPageTheLastSceneLoads()
		{
			Test2 painter = OpenLac(TypeMode.easy);
			for (int page = 1; page <= 8; page++)
			{
				Assert.Equal("Lac", Play.Scene);
				Stroke(Rows(0, 0, Whole, Whole));
				Host.Run(2.6f);
			}
			Assert.Equal("LastScene", Play.Scene);
		}

		/// <summary>The two quarters that hard mode cleared, by their lower left texel.</summary>
		static List<(int x, int y)> Cleared(Test2 painter)
		{
			// A quarter counts as cleared when the texel at its middle, 10 texels in from its
			// lower left corner, is fully transparent.
			return new[] { (0, 0), (20, 0), (0, 20), (20, 20) }.Where(q => Shown(painter).GetPixel(q.Item1 + 10, q.Item2 + 10).a == 0).ToList();
		}

		[Fact]
		public void HardModeKeepsEachQuarterPaintedOverItsPictureAndGivesStarsForBoth()
		{
			Test2 painter = OpenLac(TypeMode.hard);
			List<(int x, int y)> quarters = Cleared(painter);
			Assert.Equal(2, quarters.Count);
			// Offsets 6, 10 and 13 keep all nine brush centres inside a 20-texel quarter.
			int[] centres = { 6, 10, 13 };

			Stroke(Rows(quarters[0].x, quarters[0].y, centres, centres));
			Assert.True(painter.isActive);
			Assert.Equal(Color.red, Shown(painter).GetPixel(quarters[0].x + 10, quarters[0].y + 10));
			// The other cleared quarter is still untouched while the painter waits for it.
			Assert.Equal(Color.clear, Shown(painter).GetPixel(quarters[1].x + 10, quarters[1].y + 10));
			Stroke(Rows(quarters[1].x, quarters[1].y, centres, centres));

			Assert.False(painter.isActive);
			Assert.Equal(0.5f, Shown(painter).GetPixel(quarters[0].x + 10, quarters[0].y + 10).a);
			Host.Run(2.6f);
			Assert.Equal("2_Lak", painter.AlbomSkeleton.GetComponent<SkeletonAnimation>().AnimationName);
		}

		[Fact]
		public void HardModeWipesAQuarterPaintedPastItsCountThatMissesThePicture()
		{
			Test2 painter = OpenLac(TypeMode.hard);
			(int x, int y) quarter = Cleared(painter)[0];

			// A 3 x 4 grid of centres from the quarter's corner, held without release, so the red
			// can be seen before it is judged.
			Stroke(Rows(quarter.x, quarter.y, new[] { 0, 5, 10 }, new[] { 0, 5, 10, 15 }), true, false);
			Assert.Equal(Color.red, Shown(painter).GetPixel(quarter.x + 5, quarter.y + 5));
			Host.PointerUp();
			Host.Frame();

			Assert.Equal(Color.clear, Shown(painter).GetPixel(quarter.x + 5, quarter.y + 5));
			Assert.True(painter.isActive);
		}

		[Fact]
		public void NormalModeRubbingTheRightHalfGivesStarsAndTheNextPage()
		{
			Test2 painter = OpenLac(TypeMode.normal);
			// x from 25 to 35 covers only the right half, and Whole covers its full height.
			Stroke(Rows(20, 0, new[] { 5, 10, 15 }, Whole));

			Assert.False(painter.isActive);
			Host.Run(2.6f);
			Assert.Equal("2_Lak", painter.AlbomSkeleton.GetComponent<SkeletonAnimation>().AnimationName);
		}

		[Fact]
		public void NormalModeWipesARubThatMissesMuchOfThePicture()
		{
			Test2 painter = OpenLac(TypeMode.normal);
			// Rows stop at y 25, so the upper part of the right half stays unrubbed.
			Stroke(Rows(20, 0, new[] { 5, 10, 15 }, new[] { 0, 5, 10, 15, 20, 25 }), true, false);
			Assert.Equal(Color.red, Shown(painter).GetPixel(30, 10));
			Host.PointerUp();
			Host.Frame();

			Assert.Equal(Color.clear, Shown(painter).GetPixel(30, 10));
			Assert.True(painter.isActive);
		}
	}
}
