using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static RuntimePlatform platform { get; }
		public static void Quit() { throw new NotImplementedException(); }
	}
}
