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
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
		public event AnimationState.TrackEntryDelegate Complete;
		public event AnimationState.TrackEntryEventDelegate Event;
		public TrackEntry GetCurrent(int trackIndex) { throw new NotImplementedException(); }
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) { throw new NotImplementedException(); }
		public void ClearTrack(int trackIndex) { throw new NotImplementedException(); }
	}
}
