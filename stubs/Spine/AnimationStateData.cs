// Stand-in for the Spine runtime's AnimationStateData: mix durations between animations.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationStateData
	{
		private readonly Dictionary<(string, string), float> mixes = new Dictionary<(string, string), float>();

		public AnimationStateData(SkeletonData skeletonData)
		{
			this.SkeletonData = skeletonData;
		}

		public SkeletonData SkeletonData { get; }
		public float DefaultMix { get; set; }

		public void SetMix(string fromName, string toName, float duration)
		{
			if (this.SkeletonData.FindAnimation(fromName) == null)
			{
				throw new ArgumentException("Animation not found: " + fromName, "fromName");
			}
			if (this.SkeletonData.FindAnimation(toName) == null)
			{
				throw new ArgumentException("Animation not found: " + toName, "toName");
			}
			this.mixes[(fromName, toName)] = duration;
		}

		public float GetMix(Animation from, Animation to)
		{
			float duration;
			return this.mixes.TryGetValue((from.Name, to.Name), out duration) ? duration : this.DefaultMix;
		}
	}
}
