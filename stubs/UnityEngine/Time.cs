// Stand-in for Unity's Time: a fixed 60 frames a second.

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return 1f / 60f; }
		}
	}
}
