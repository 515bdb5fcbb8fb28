using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine
{
	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) { throw new NotImplementedException(); }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat = null) { throw new NotImplementedException(); }
	}
}
