using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner.PixelLinerLib;
namespace PixelLiner
{
	public static class PxlsLoader
	{
		public static PxlCharacter loadCharacterASyncFromResources(string name, string path, bool a2, float ppu) { throw new NotImplementedException(); }
		public static bool isLoadCompletedAll() { throw new NotImplementedException(); }
		public static void assignChara(PxlCharacter Pc) { throw new NotImplementedException(); }
		public static void initLoadASync(PxlCharacter Pc) { throw new NotImplementedException(); }
	}
}
