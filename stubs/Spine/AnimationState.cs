// Stand-in for the Spine runtime's AnimationState: tracks whose time advances, raising Event at each key passed and Complete at each end.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
		public event AnimationState.TrackEntryDelegate Complete;
		public event AnimationState.TrackEntryEventDelegate Event;

		private readonly SkeletonData data;
		private readonly List<TrackEntry> tracks = new List<TrackEntry>();
		private readonly List<(TrackEntry, Spine.Event)> queue = new List<(TrackEntry, Spine.Event)>();

		public AnimationState(SkeletonData data)
		{
			this.data = data;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < this.tracks.Count ? this.tracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = this.data.FindAnimation(animationName);
			if (animation == null)
			{
				throw new ArgumentException("Animation not found: " + animationName, "animationName");
			}
			while (this.tracks.Count <= trackIndex)
			{
				this.tracks.Add(null);
			}
			TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
			this.tracks[trackIndex] = entry;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex < this.tracks.Count)
			{
				this.tracks[trackIndex] = null;
			}
		}

		// Empties every track; events still waiting to be raised are dropped.
		public void ClearTracks()
		{
			this.tracks.Clear();
			this.queue.Clear();
		}

		public void Update(float delta)
		{
			foreach (TrackEntry entry in this.tracks)
			{
				if (entry != null)
				{
					entry.trackTime += delta;
				}
			}
		}

		// Raises the events and completions of the time passed since the last Apply.
		public void Apply()
		{
			foreach (TrackEntry entry in this.tracks)
			{
				if (entry != null)
				{
					entry.QueueEvents(this.queue);
				}
			}
			while (this.queue.Count > 0)
			{
				(TrackEntry entry, Spine.Event e) = this.queue[0];
				this.queue.RemoveAt(0);
				if (e == null)
				{
					this.Complete?.Invoke(entry);
				}
				else
				{
					this.Event?.Invoke(entry, e);
				}
			}
		}
	}
}
