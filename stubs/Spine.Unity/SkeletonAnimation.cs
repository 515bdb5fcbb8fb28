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
	public class SkeletonAnimation : MonoBehaviour
	{
		public bool loop;
		public float timeScale;
		public AnimationState state { get; }
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		public void ClearState() { throw new NotImplementedException(); }
		public void Initialize(bool overwrite) { throw new NotImplementedException(); }
		public void Update(float deltaTime) { throw new NotImplementedException(); }
	}
}
