// Stand-in for Unity's TextAlignment.
namespace UnityEngine
{
	public enum TextAlignment
	{
		Center
	}
}
