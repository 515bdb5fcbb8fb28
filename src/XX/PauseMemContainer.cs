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
	public class PauseMemContainer
	{
		public void Add(MonoBehaviour Mb) { throw new NotImplementedException(); }
		public void AddM(GameObject Gob) { throw new NotImplementedException(); }
		public void AddM(MultiMeshRenderer Mmrd) { throw new NotImplementedException(); }
		public void Pause() { throw new NotImplementedException(); }
		public void Resume() { throw new NotImplementedException(); }
	}
}
