// Stand-in for Unity's NativeArrayUnsafeUtility: the address of a NativeArray's pinned memory.
using System;
using Unity.Collections;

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
