using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class ImageConversion
	{
		public static bool LoadImage(this Texture2D tex, byte[] data) { throw new NotImplementedException(); }
	}
}
