// Stand-in for the Spine runtime's Animation: its name, its length and its event keys.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		public Animation(string name, List<Event> events, float duration)
		{
			this.Name = name;
			this.Events = events;
			this.Duration = duration;
		}

		public string Name { get; }
		// The time of the last key over every timeline and event.
		public float Duration { get; }
		// Event keys in time order, as the JSON holds them.
		public List<Event> Events { get; }
	}
}
