using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Spine;
using Spine.Unity;
namespace Spine
{
	public class TrackEntry
	{
		public float AnimationStart { get; set; }
		public bool IsComplete { get; }
		public float Alpha { get; set; }
		public float mixDuration { get; set; }
		public float MixTime { get; set; }
		public float trackTime { get; set; }
		public int TrackIndex { get; }
	}
}
