// Stand-in for the Spine runtime's Event: one event key of an animation.
namespace Spine
{
	public class Event
	{
		public Event(float time, EventData data)
		{
			this.Time = time;
			this.Data = data;
		}

		public EventData Data { get; }
		// The key's time in the animation, in seconds.
		public float Time { get; }

		public override string ToString()
		{
			return this.Data.Name;
		}
	}
}
