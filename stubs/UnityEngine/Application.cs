// Stand-in for Unity's Application: a Linux player.

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		// The player stops after this frame; PlayerPrefs are written as Unity does on quitting.
		public static void Quit()
		{
			Engine.QuitRequested = true;
			PlayerPrefs.Save();
		}
	}
}
