// Stand-in for Unity's Font: a name and the material its text is drawn with.

namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Font(string name)
		{
			this.name = name;
		}

		public Material material { get; set; }
	}
}
