using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Spine;
using Spine.Unity;
namespace Spine.Unity
{
	public class SpineAtlasAsset : ScriptableObject
	{
		public Material[] materials;
		public TextAsset atlasFile;
		public void Clear() { throw new NotImplementedException(); }
		public void GetAtlas() { throw new NotImplementedException(); }
	}
}
