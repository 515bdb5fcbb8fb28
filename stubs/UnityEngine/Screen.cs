using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; }
		public static int height { get; }
		public static FullScreenMode fullScreenMode { get; set; }
		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate) { throw new NotImplementedException(); }
	}
}
