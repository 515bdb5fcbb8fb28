// Stand-in for Unity's TextureFormat.
namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32, RGB24, RGBA32
	}
}
