// Stand-in for UnityEngine's Random (engine not available here).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		// A float in [0, 1], both ends included.
		public static float value
		{
			get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
		}

		// Both ends included.
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		// Max excluded; equal ends give min; a max below min gives a value in (max, min].
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
				return (int)(minInclusive + (long)(generator.NextDouble() * ((long)maxExclusive - minInclusive)));
			if (minInclusive > maxExclusive)
				return (int)(minInclusive - (long)(generator.NextDouble() * ((long)minInclusive - maxExclusive)));
			return minInclusive;
		}
	}
}
