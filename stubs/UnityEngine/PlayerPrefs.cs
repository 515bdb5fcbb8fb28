using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string GetString(string key) { throw new NotImplementedException(); }
		public static void SetString(string key, string value) { throw new NotImplementedException(); }
		public static void Save() { throw new NotImplementedException(); }
	}
}
