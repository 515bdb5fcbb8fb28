// Stand-in for Unity's Sprite: a rectangle of a texture with its pixels per unit (the pivot is not kept).

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		private Texture2D texture_;
		private Rect rect_;
		private float pixelsPerUnit_;

		public float pixelsPerUnit
		{
			get { return this.pixelsPerUnit_; }
		}

		// In pixels of the texture, from its bottom-left.
		public Rect rect
		{
			get { return this.rect_; }
		}

		public Rect textureRect
		{
			get { return this.rect_; }
		}

		public Texture2D texture
		{
			get { return this.texture_; }
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.texture_ = texture;
			s.rect_ = rect;
			s.pixelsPerUnit_ = pixelsPerUnit;
			return s;
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
		{
			return Create(texture, rect, pivot, pixelsPerUnit);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border, bool generateFallbackPhysicsShape)
		{
			return Create(texture, rect, pivot, pixelsPerUnit);
		}
	}
}
