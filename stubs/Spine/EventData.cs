// Stand-in for the Spine runtime's EventData: an event named in the skeleton JSON.
namespace Spine
{
	public class EventData
	{
		public EventData(string name)
		{
			this.Name = name;
		}

		public string Name { get; }

		public override string ToString()
		{
			return this.Name;
		}
	}
}
