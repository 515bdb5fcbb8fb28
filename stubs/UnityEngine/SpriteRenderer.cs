// Stand-in for Unity's SpriteRenderer: a sprite, a colour, and Unity's default sprite material.

namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public SpriteRenderer()
		{
			this.material = new Material(Shader.Find("Sprites/Default"));
		}

		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}
}
