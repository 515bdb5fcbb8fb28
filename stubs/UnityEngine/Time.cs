// Stand-in for Unity's Time: a fixed 60 frames a second.
using System;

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
