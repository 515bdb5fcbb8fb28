// Stand-in for Unity's Mathf.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static float Ceil(float f)
		{
			return (float)Math.Ceiling(f);
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		// Halves go to the even number, as in Unity.
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}
}
