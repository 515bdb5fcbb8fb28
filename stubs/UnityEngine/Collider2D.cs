// Stand-in for Unity's Collider2D: the shape Physics2D.Simulate tests, on its object's world position and lossy scale.
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }

		// World centre of the shape: the object's position plus the offset scaled by the lossy scale.
		internal void GetCenter(out float cx, out float cy)
		{
			Vector3 p = this.transform.position;
			Vector3 s = this.transform.lossyScale;
			Vector2 o = this.offset;
			cx = p.x + o.x * s.x;
			cy = p.y + o.y * s.y;
		}

		// True for a circle (hx = radius), false for an axis-aligned box (hx, hy = half size).
		internal abstract bool GetShape(out float cx, out float cy, out float hx, out float hy);
	}
}
