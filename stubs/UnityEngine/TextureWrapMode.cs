// Stand-in for Unity's TextureWrapMode.
namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Repeat, Clamp
	}
}
