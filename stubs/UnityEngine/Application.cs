// Stand-in for Unity's Application: a Linux player.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		// The folder that holds Resources (Unity's Assets).
		public static string dataPath
		{
			get { return Engine.ResourcesPath == null ? null : Path.GetDirectoryName(Path.GetFullPath(Engine.ResourcesPath).TrimEnd(Path.DirectorySeparatorChar)); }
		}

		// The player stops after this frame; PlayerPrefs are written as Unity does on quitting.
		public static void Quit()
		{
			Engine.QuitRequested = true;
			PlayerPrefs.Save();
		}
	}
}
