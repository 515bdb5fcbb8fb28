// Stand-in for Unity's Camera: an orthographic view that renders nothing (OnRenderObject still runs for it).

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		private Matrix4x4? projection;

		// The first active enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
				{
					Camera cam = c as Camera;
					if (cam != null && cam.enabled_ && Engine.Live(cam) && cam.gameObject_.tag == "MainCamera")
					{
						return cam;
					}
				}
				return null;
			}
		}

		public static Camera current { get; internal set; }

		public bool orthographic { get; set; }
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		// The viewport, 0 to 1 of the screen.
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }
		public float orthographicSize { get; set; } = 5f;

		// Set, or made from orthographicSize and the viewport's aspect.
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (this.projection.HasValue)
				{
					return this.projection.Value;
				}
				Rect r = this.PixelRect();
				float s = this.orthographicSize;
				float a = r.width / r.height;
				return Matrix4x4.Ortho(-s * a, s * a, -s, s, 0.3f, 1000f);
			}
			set { this.projection = value; }
		}

		public void ResetProjectionMatrix()
		{
			this.projection = null;
		}

		// The viewport in pixels of the screen, or of the target texture.
		private Rect PixelRect()
		{
			float sw = this.targetTexture != null ? this.targetTexture.width : Screen.width;
			float sh = this.targetTexture != null ? this.targetTexture.height : Screen.height;
			return new Rect(this.rect.x * sw, this.rect.y * sh, this.rect.width * sw, this.rect.height * sh);
		}

		// A screen pixel (origin bottom-left) to the world, seen orthographically: the viewport's centre
		// is the camera's position and its height is 2 * orthographicSize; z is the distance in front.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = this.PixelRect();
			float unit = 2f * this.orthographicSize / r.height;
			Vector3 p = this.transform.position;
			return new Vector3(p.x + (position.x - r.x - r.width * 0.5f) * unit, p.y + (position.y - r.y - r.height * 0.5f) * unit, p.z + position.z);
		}
	}
}
