// Stand-in for Unity's Allocator.
namespace Unity.Collections
{
	public enum Allocator
	{
		Temp, Persistent
	}
}
