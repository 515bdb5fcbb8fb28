// Stand-in for Unity UI's RawImage: a texture shown on a RectTransform; what is set is kept.

namespace UnityEngine.UI
{
	public class RawImage : MonoBehaviour
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Texture texture { get; set; }
	}
}
