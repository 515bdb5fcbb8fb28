using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner;
namespace XX
{
	public class SORT<T>
	{
		public delegate int FnSort(T a, T b);
		public SORT(SORT<T>.FnSort Fn) { }
		public void qSort(T[] A, SORT<T>.FnSort Fn) { throw new NotImplementedException(); }
	}
}
