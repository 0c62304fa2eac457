/*
 * Tests WeightedRandom's lookups, that zero weights are never drawn, and that an empty list gives
 * -1.
 */
using FenveFen;
using Xunit;

namespace Tests
{
	public class WeightedRandomTests
	{
		[Fact]
		public void LookupsAreRunningTotalsOfNormalizedWeights()
		{
			// Weights 1 and 3 sum to 4: 1/4 = 0.25, then (1 + 3)/4 = 1.
			Assert.Equal(new[] { 0.25f, 1f }, WeightedRandom.CalcLookups(new[] { 1f, 3f }));
		}

		[Fact]
		public void OnlyAWeightedIndexIsPicked()
		{
			for (int i = 0; i < 50; i++)
			{
				Assert.Equal(2, WeightedRandom.RandomW(new[] { 0f, 0f, 5f, 0f }));
				Assert.Equal(0, WeightedRandom.RandomW(new[] { 2f, 0f }));
			}
		}

		[Fact]
		public void NoWeightsGiveMinusOne()
		{
			Assert.Equal(-1, WeightedRandom.PrecalculatedRandomW(new float[0]));
		}
	}
}
