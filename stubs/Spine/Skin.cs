// Stand-in for the Spine runtime's Skin: only its name is kept.
namespace Spine
{
	public class Skin
	{
		public Skin(string name)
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
