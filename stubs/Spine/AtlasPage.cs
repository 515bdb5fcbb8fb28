// Stand-in for the Spine runtime's AtlasPage: a texture page of an atlas and the material drawing it.
namespace Spine
{
	public class AtlasPage
	{
		public string name;
		public object rendererObject;

		public AtlasPage(string name, object rendererObject)
		{
			this.name = name;
			this.rendererObject = rendererObject;
		}
	}
}
