using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { throw new NotImplementedException(); }
	}
}
