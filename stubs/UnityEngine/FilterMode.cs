// Stand-in for Unity's FilterMode.
namespace UnityEngine
{
	public enum FilterMode
	{
		Point
	}
}
