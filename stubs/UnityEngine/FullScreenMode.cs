// Stand-in for Unity's FullScreenMode.
namespace UnityEngine
{
	public enum FullScreenMode
	{
		FullScreenWindow, Windowed
	}
}
