// Stand-in for Unity's Graphics: nothing is drawn; the texture drawn last is kept in Engine.LastDrawnTexture.

namespace UnityEngine
{
	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
			Engine.LastDrawnTexture = texture;
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat = null)
		{
			Engine.LastDrawnTexture = texture;
		}
	}
}
