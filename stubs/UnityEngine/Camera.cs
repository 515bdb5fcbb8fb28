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
				float w, h;
				this.PixelSize(out w, out h);
				float s = this.orthographicSize;
				float a = h == 0f ? 1f : w / h;
				return Matrix4x4.Ortho(-s * a, s * a, -s, s, 0.3f, 1000f);
			}
			set { this.projection = value; }
		}

		public void ResetProjectionMatrix()
		{
			this.projection = null;
		}

		private void PixelSize(out float w, out float h)
		{
			float sw = this.targetTexture != null ? this.targetTexture.width : Screen.width;
			float sh = this.targetTexture != null ? this.targetTexture.height : Screen.height;
			w = this.rect.width * sw;
			h = this.rect.height * sh;
		}

		// A screen pixel (origin bottom-left) to the world, seen orthographically: the viewport's centre
		// is the camera's position and its height is 2 * orthographicSize; z is the distance in front.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float sw = this.targetTexture != null ? this.targetTexture.width : Screen.width;
			float sh = this.targetTexture != null ? this.targetTexture.height : Screen.height;
			Rect r = this.rect;
			float ph = r.height * sh;
			float unit = ph == 0f ? 0f : 2f * this.orthographicSize / ph;
			float cx = (r.x + r.width * 0.5f) * sw;
			float cy = (r.y + r.height * 0.5f) * sh;
			Vector3 p = this.transform.position;
			return new Vector3(p.x + (position.x - cx) * unit, p.y + (position.y - cy) * unit, p.z + position.z);
		}
	}
}
