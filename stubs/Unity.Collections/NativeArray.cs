using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace Unity.Collections
{
	public struct NativeArray<T> : IDisposable where T : struct
	{
		public NativeArray(int length, Allocator allocator, NativeArrayOptions options) { }
		public T[] ToArray() { throw new NotImplementedException(); }
		public void Dispose() { throw new NotImplementedException(); }
	}
}
