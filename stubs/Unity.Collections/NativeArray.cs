// Stand-in for Unity's NativeArray: a managed array pinned in memory until Dispose.
using System;
using System.Runtime.InteropServices;

namespace Unity.Collections
{
	public struct NativeArray<T> : IDisposable where T : struct
	{
		private T[] array;
		internal GCHandle handle;

		// The memory starts cleared, whatever the options.
		public NativeArray(int length, Allocator allocator, NativeArrayOptions options)
		{
			this.array = new T[length];
			this.handle = GCHandle.Alloc(this.array, GCHandleType.Pinned);
		}

		public T[] ToArray()
		{
			return (T[])this.array.Clone();
		}

		public void Dispose()
		{
			this.handle.Free();
		}
	}
}
