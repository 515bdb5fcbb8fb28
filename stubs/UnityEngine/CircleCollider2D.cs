// Stand-in for Unity's CircleCollider2D: a circle of radius x the larger lossy scale axis.
namespace UnityEngine
{
	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override bool GetShape(out float cx, out float cy, out float hx, out float hy)
		{
			this.GetCenter(out cx, out cy);
			Vector3 s = this.transform.lossyScale;
			hx = this.radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
			hy = hx;
			return true;
		}
	}
}
