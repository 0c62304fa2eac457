using System.Linq;

namespace FenveFen
{
	/// <summary>
	/// Calculates the index of an array based on the relative weights given to it
	/// </summary>
	public static class WeightedRandom
	{
		/// <summary>
		/// Precalculates the lookup table for the Precalculated Weighted Random
		/// </summary>
		/// <returns>The lookup.</returns>
		/// <param name="weights">Weights.</param>
		public static float[] CalcLookups(float[] weights)
		{
			float sum = 0;
			for(int i = 0; i < weights.Length; ++i)
				sum += weights[i];
			
			// Each entry is the running total of normalized weights, so the last one is about 1.
			// For example, weights {1, 3} give {0.25, 1.0}.
			float[] result = new float[weights.Length];
			for(int i = 0; i < weights.Length; ++i)
				result[i] = (weights[i] / sum) + (i == 0 ? 0 : result[i-1]);
			
			return result;
		}
		
		private static int binary_search(float needle, float[] lookups)
		{
			int high = lookups.Length - 1;
			int low = 0, mid = 0;
			
			// A table with zero or one entry always yields index 0.
			if(lookups.Length < 2)
				return 0;
			
			while(low < high)
			{
				mid = (high + low) / 2;
				
				if(lookups[mid] < needle)
					low = mid + 1;
				else if(lookups[mid] > needle)
					high = mid - 1;
				else
					return mid;
			}
			
			if(low != high)
				return mid;
			else
				return lookups[low] >= needle ? low : low + 1;
		}
		
		/// <summary>
		/// Calculates lookups and returns index
		/// </summary>
		/// <returns>The index.</returns>
		/// <param name="weights">Weights.</param>
		public static int RandomW(float[] weights)
		{
			float[] lookups = CalcLookups(weights);
			
			return PrecalculatedRandomW(lookups);
		}
		
		/// <summary>
		/// Returns an index from an already calculated lookup table
		/// </summary>
		/// <returns>The index.</returns>
		/// <param name="lookups">Lookup table.</param>
		public static int PrecalculatedRandomW(float[] lookups)
		{
			// An empty table returns -1, not a valid index. Random.value lies in [0, 1].
			if(lookups.Length > 0)
				return binary_search(UnityEngine.Random.value, lookups);
			else
				return -1;
		}
	}
}
