// Stand-in for the Spine runtime's Event: one event key of an animation.
namespace Spine
{
	public class Event
	{
		public Event(float time)
		{
			this.Time = time;
		}

		// The key's time in the animation, in seconds.
		public float Time { get; }
	}
}
