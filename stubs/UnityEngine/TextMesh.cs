// Stand-in for Unity's TextMesh: the text and its settings are kept; nothing is drawn.

namespace UnityEngine
{
	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public Font font { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public int fontSize { get; set; }
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}
}
