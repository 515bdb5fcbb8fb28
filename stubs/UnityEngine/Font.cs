// Stand-in for Unity's Font: a name and the material its text is drawn with.

namespace UnityEngine
{
	public sealed class Font : Object
	{
		private Material material_;

		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		// A font has its own material from the start, as in Unity.
		public Material material
		{
			get
			{
				if (this.material_ == null)
				{
					this.material_ = new Material(Shader.Find("GUI/Text Shader"));
				}
				return this.material_;
			}
			set { this.material_ = value; }
		}
	}
}
