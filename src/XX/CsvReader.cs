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
	public class CsvReader
	{
		public static Regex RegSpace;
		public CsvReader(string text, Regex RegSplit, bool a2) { }
		public string cmd;
		public bool read() { throw new NotImplementedException(); }
		public string getIndex(int i) { throw new NotImplementedException(); }
		public float Nm(int i, float def) { throw new NotImplementedException(); }
		public string slice_join(int start, string glue, string def) { throw new NotImplementedException(); }
	}
}
