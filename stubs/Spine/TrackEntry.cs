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
			this.AnimationEnd = animation.Duration;
			this.TimeScale = 1f;
			this.Alpha = 1f;
		}

		public Animation Animation { get; }
		public int TrackIndex { get; }
		public bool Loop { get; set; }
		public float TimeScale { get; set; }
		// Seconds since the entry started, scaled by the time scales.
		public float trackTime { get; set; }
		// The part of the animation that plays (and loops): AnimationStart to AnimationEnd.
		public float AnimationStart { get; set; }
		public float AnimationEnd { get; set; }
		public float Alpha { get; set; }
		// The crossfade from the entry this one replaced: its length and the time mixed so far.
		public float mixDuration { get; set; }
		public float MixTime { get; set; }

		public bool IsComplete
		{
			get { return this.trackTime >= this.AnimationEnd - this.AnimationStart; }
		}

		public override string ToString()
		{
			return this.Animation.Name;
		}

		// Adds the event keys passed since the last Apply and a completion at each end reached
		// (null event), in time order.
		internal void QueueEvents(List<(TrackEntry, Event)> queue)
		{
			float last = this.trackLast;
			float now = this.trackTime;
			this.trackLast = now;
			if (now <= last)
			{
				return;
			}
			float start = this.AnimationStart;
			float end = this.AnimationEnd;
			float d = end - start;
			if (!this.Loop || d <= 0f)
			{
				this.QueueCycle(queue, 0f, last, now);
				if (last < d && d <= now)
				{
					queue.Add((this, null));
				}
				else if (this.Loop)
				{
					queue.Add((this, null));
				}
				return;
			}
			int n0 = last < 0f ? 0 : (int)Math.Floor(last / d);
			int n1 = (int)Math.Floor(now / d);
			for (int n = n0; n <= n1; n++)
			{
				this.QueueCycle(queue, n * d, last, now);
				float t = (n + 1) * d;
				if (last < t && t <= now)
				{
					queue.Add((this, null));
				}
			}
		}

		private void QueueCycle(List<(TrackEntry, Event)> queue, float cycle, float last, float now)
		{
			foreach (Event e in this.Animation.Events)
			{
				if (e.Time < this.AnimationStart || e.Time > this.AnimationEnd)
				{
					continue;
				}
				float t = cycle + e.Time - this.AnimationStart;
				if (last < t && t <= now)
				{
					queue.Add((this, e));
				}
			}
		}
	}
}
