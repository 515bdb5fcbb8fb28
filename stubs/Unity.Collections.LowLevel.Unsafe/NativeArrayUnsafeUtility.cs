using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace Unity.Collections.LowLevel.Unsafe
{
	public static class NativeArrayUnsafeUtility
	{
		public static unsafe void* GetUnsafePtr<T>(NativeArray<T> nativeArray) where T : struct { throw new NotImplementedException(); }
	}
}
