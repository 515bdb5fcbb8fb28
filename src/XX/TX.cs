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
	public static class TX
	{
		public static void initTx() { throw new NotImplementedException(); }
		public static bool noe(string s) { throw new NotImplementedException(); }
		public static int countLine(string s) { throw new NotImplementedException(); }
		public static string join(string glue, int[] A) { throw new NotImplementedException(); }
		public static string slice(string s, int start, int end = -1) { throw new NotImplementedException(); }
		public static void addListenerEval(FnTxListener Fn) { throw new NotImplementedException(); }
		public static void InputE(int a0) { throw new NotImplementedException(); }
	}
}
