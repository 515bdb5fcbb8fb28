// Stand-in for Unity's Random: a seeded generator, the same sequence each run.

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random rnd = new System.Random(0);

		public static int Range(int minInclusive, int maxExclusive)
		{
			return rnd.Next(minInclusive, maxExclusive);
		}

		internal static void Forget()
		{
			rnd = new System.Random(0);
		}
	}
}
