// Stand-in for Unity's NativeArrayUnsafeUtility: the address of a NativeArray's pinned memory.

namespace Unity.Collections.LowLevel.Unsafe
{
	public static class NativeArrayUnsafeUtility
	{
		public static unsafe void* GetUnsafePtr<T>(NativeArray<T> nativeArray) where T : struct
		{
			return (void*)nativeArray.handle.AddrOfPinnedObject();
		}
	}
}
