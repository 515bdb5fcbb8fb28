// Stand-in for Unity's NativeArrayOptions.
namespace Unity.Collections
{
	public enum NativeArrayOptions
	{
		ClearMemory
	}
}
