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
namespace PixelLiner.PixelLinerLib
{
	public class ByteArray : ByteReader
	{
		public ByteArray() { }
		public ByteArray(uint length) { }
		public ByteArray(byte[] bytes) { }
		public byte[] bytes;
		public void alloc(uint length, bool a1) { throw new NotImplementedException(); }
		public override ByteReader Copy(ulong len, ulong position) { throw new NotImplementedException(); }
		public override ulong Length { get; set; }
		protected override int rbyte() { throw new NotImplementedException(); }
		public override string readMultiByte(int len, string encoding = "utf-8") { throw new NotImplementedException(); }
	}
}
