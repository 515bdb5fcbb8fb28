// Stand-in for Unity's Rigidbody2D: a body that Physics2D.Simulate moves once a frame.
namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		private Vector2 _velocity;
		private float _angularVelocity;
		private bool sleeping;

		// A kinematic body is left where it is: no gravity, no motion, no contacts with static colliders.
		public bool isKinematic { get; set; }
		public float gravityScale { get; set; } = 1f;

		// Setting a non-zero speed wakes the body, as in Unity.
		public Vector2 velocity
		{
			get { return this._velocity; }
			set
			{
				this._velocity = value;
				if (value.x != 0f || value.y != 0f)
				{
					this.sleeping = false;
				}
			}
		}

		// Degrees per second, around z.
		public float angularVelocity
		{
			get { return this._angularVelocity; }
			set
			{
				this._angularVelocity = value;
				if (value != 0f)
				{
					this.sleeping = false;
				}
			}
		}

		public void Sleep()
		{
			this.sleeping = true;
		}

		public void WakeUp()
		{
			this.sleeping = false;
		}

		public bool IsSleeping()
		{
			return this.sleeping;
		}

		// Moves with gravity and speed this step.
		internal bool moving
		{
			get { return !this.isKinematic && !this.sleeping && this.gameObject.activeInHierarchy; }
		}

		internal void Integrate(float dt, Vector2 gravity)
		{
			Vector2 v = this._velocity;
			v.x += gravity.x * this.gravityScale * dt;
			v.y += gravity.y * this.gravityScale * dt;
			this._velocity = v;
			Vector3 p = this.transform.position;
			this.transform.position = new Vector3(p.x + v.x * dt, p.y + v.y * dt, p.z);
			if (this._angularVelocity != 0f)
			{
				this.transform.Rotate(new Vector3(0f, 0f, this._angularVelocity * dt));
			}
		}
	}
}
