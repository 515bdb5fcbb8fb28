// Stand-in for Unity's RenderTexture: a render target of a size (nothing is rendered into it).

namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		// Kept from the generated declaration, which callers use before setting width and height.
		public RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}
}
