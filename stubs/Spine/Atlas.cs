// Stand-in for the Spine runtime's Atlas: the page and region names of an atlas text.
using System.Collections.Generic;

namespace Spine
{
	public class Atlas
	{
		public List<AtlasPage> Pages { get; } = new List<AtlasPage>();
		public List<AtlasRegion> Regions { get; } = new List<AtlasRegion>();

		// Pages are separated by blank lines and start with their texture's name; each region is a
		// name line followed by its "key: value" lines. Page i draws with materials[i].
		public Atlas(string text, object[] materials)
		{
			AtlasPage page = null;
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0)
				{
					page = null;
				}
				else if (line.Contains(':'))
				{
				}
				else if (page == null)
				{
					object material = materials != null && this.Pages.Count < materials.Length ? materials[this.Pages.Count] : null;
					page = new AtlasPage(line, material);
					this.Pages.Add(page);
				}
				else
				{
					this.Regions.Add(new AtlasRegion(line, page));
				}
			}
		}

		public AtlasRegion FindRegion(string name)
		{
			return this.Regions.Find(r => r.name == name);
		}
	}
}
