// Stand-in for the Spine runtime's SkeletonData: the skin names and the animations of a skeleton JSON.
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		public List<string> Skins { get; } = new List<string>();
		public List<Animation> Animations { get; } = new List<Animation>();

		public Animation FindAnimation(string animationName)
		{
			return this.Animations.Find(a => a.Name == animationName);
		}
	}
}
