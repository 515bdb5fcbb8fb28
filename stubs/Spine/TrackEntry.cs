// Stand-in for the Spine runtime's TrackEntry: one animation playing on a track of an AnimationState.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class TrackEntry
	{
		// Track time at the last Apply; -1 before the first one, so keys at time 0 are raised.
		private float trackLast = -1f;

		internal TrackEntry(int trackIndex, Animation animation, bool loop)
		{
			this.TrackIndex = trackIndex;
			this.Animation = animation;
			this.Loop = loop;
		}

		public Animation Animation { get; }
		public int TrackIndex { get; }
		public bool Loop { get; }
		// Seconds since the entry started, scaled by the time scale.
		public float trackTime { get; set; }
		// The part of the animation that plays (and loops): AnimationStart to its end.
		public float AnimationStart { get; set; }
		// Kept as set: nothing is drawn, so no weight or crossfade is worked out.
		public float Alpha { get; set; }
		public float mixDuration { get; set; }
		public float MixTime { get; set; }

		public bool IsComplete
		{
			get { return this.trackTime >= this.Animation.Duration - this.AnimationStart; }
		}

		// Adds the event keys passed since the last Apply and a completion (null event) at each end
		// reached, in time order.
		internal void QueueEvents(List<(TrackEntry, Event)> queue)
		{
			float last = this.trackLast;
			float now = this.trackTime;
			this.trackLast = now;
			float d = this.Animation.Duration - this.AnimationStart;
			int n0 = this.Loop && last > 0f ? (int)Math.Floor(last / d) : 0;
			int n1 = this.Loop ? (int)Math.Floor(now / d) : 0;
			for (int n = n0; n <= n1; n++)
			{
				foreach (Event e in this.Animation.Events)
				{
					float t = n * d + e.Time - this.AnimationStart;
					if (e.Time >= this.AnimationStart && last < t && t <= now)
					{
						queue.Add((this, e));
					}
				}
				float end = (n + 1) * d;
				if (last < end && end <= now)
				{
					queue.Add((this, null));
				}
			}
		}
	}
}
