// Stand-in for Unity's Rigidbody2D: a body that Physics2D.Simulate moves once a frame.
namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		private bool sleeping;

		// A kinematic body is left where it is: no gravity, no motion, no contacts with static colliders.
		public bool isKinematic { get; set; }
		public float gravityScale { get; set; } = 1f;
		public Vector2 velocity { get; set; }
		// Degrees per second, around z.
		public float angularVelocity { get; set; }

		public void Sleep()
		{
			this.sleeping = true;
		}

		public void WakeUp()
		{
			this.sleeping = false;
		}

		// Moves with gravity and speed this step.
		internal bool moving
		{
			get { return !this.isKinematic && !this.sleeping; }
		}

		internal void Integrate(float dt, Vector2 gravity)
		{
			Vector2 v = this.velocity;
			v.x += gravity.x * this.gravityScale * dt;
			v.y += gravity.y * this.gravityScale * dt;
			this.velocity = v;
			Vector3 p = this.transform.position;
			this.transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
			if (this.angularVelocity != 0f)
			{
				this.transform.Rotate(new Vector3(0f, 0f, this.angularVelocity * dt));
			}
		}
	}
}
