// Stand-in for Unity's RectTransform: a Transform with a size; the pivot is the centre.

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		private static readonly Vector2 pivot_ = new Vector2(0.5f, 0.5f);
		private Vector2 sizeDelta_ = new Vector2(100f, 100f);

		public Vector2 sizeDelta
		{
			get { return this.sizeDelta_; }
			set { this.sizeDelta_ = value; }
		}

		// In local units: the size, with its origin at -pivot * size.
		public Rect rect
		{
			get { return new Rect(-pivot_.x * this.sizeDelta_.x, -pivot_.y * this.sizeDelta_.y, this.sizeDelta_.x, this.sizeDelta_.y); }
		}

		internal override void CopyFrom(Transform src)
		{
			base.CopyFrom(src);
			RectTransform r = src as RectTransform;
			if (r != null)
			{
				this.sizeDelta_ = r.sizeDelta_;
			}
		}
	}
}
