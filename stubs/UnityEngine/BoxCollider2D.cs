// Stand-in for Unity's BoxCollider2D: an axis-aligned box of size x lossy scale.
namespace UnityEngine
{
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override bool GetShape(out float cx, out float cy, out float hx, out float hy)
		{
			this.GetCenter(out cx, out cy);
			Vector3 s = this.transform.lossyScale;
			hx = System.Math.Abs(this.size.x * s.x) * 0.5f;
			hy = System.Math.Abs(this.size.y * s.y) * 0.5f;
			return false;
		}
	}
}
