using System;
using UnityEngine;

namespace Player
{
	// Builds each scene in code with what the scripts look up (gaps/SCENES.md).
	public static class Scenes
	{
		public static void Build(string name)
		{
			throw new NotImplementedException(name);
		}
	}
}
