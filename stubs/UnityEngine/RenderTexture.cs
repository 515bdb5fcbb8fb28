// Stand-in for Unity's RenderTexture: a render target of a size (nothing is rendered into it).

namespace UnityEngine
{
	public class RenderTexture : Texture
	{
	}
}
