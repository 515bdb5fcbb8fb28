// Stand-in for the Spine runtime's AtlasRegion: a named image on an atlas page.
namespace Spine
{
	public class AtlasRegion
	{
		public string name;
		public AtlasPage page;

		public AtlasRegion(string name, AtlasPage page)
		{
			this.name = name;
			this.page = page;
		}
	}
}
