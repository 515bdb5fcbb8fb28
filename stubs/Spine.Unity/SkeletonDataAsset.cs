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
	public class SkeletonDataAsset : ScriptableObject
	{
		public float defaultMix;
		public float scale;
		public float[] duration;
		public SpineAtlasAsset[] atlasAssets;
		public string[] fromAnimation;
		public string[] toAnimation;
		public TextAsset skeletonJSON;
		public void Clear() { throw new NotImplementedException(); }
	}
}
