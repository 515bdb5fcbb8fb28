// Stand-in for Unity's Screen: a 1120 x 540 window.

namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 1120; }
		}

		public static int height
		{
			get { return 540; }
		}

		public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;

		// Only the mode is kept: the window stays 1120 x 540.
		public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate)
		{
			fullScreenMode = fullscreenMode;
		}
	}
}
