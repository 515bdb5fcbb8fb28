using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { throw new NotImplementedException(); }
		public static T Load<T>(string path) where T : Object { throw new NotImplementedException(); }
		public static T[] LoadAll<T>(string path) where T : Object { throw new NotImplementedException(); }
	}
}
