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
	public static class EfParticleSetter
	{
		public static bool pause_temporary;
		public static void runSetter(int fcnt) { throw new NotImplementedException(); }
	}
}
