// Stand-in for the Spine runtime's SkeletonData: the skins, events and animations of a skeleton JSON.
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		public List<Skin> Skins { get; } = new List<Skin>();
		public List<EventData> Events { get; } = new List<EventData>();
		public List<Animation> Animations { get; } = new List<Animation>();

		public Skin FindSkin(string skinName)
		{
			return this.Skins.Find(s => s.Name == skinName);
		}

		public EventData FindEvent(string eventDataName)
		{
			return this.Events.Find(e => e.Name == eventDataName);
		}

		public Animation FindAnimation(string animationName)
		{
			return this.Animations.Find(a => a.Name == animationName);
		}
	}
}
