/*
 * Freezes one Rigidbody2D during a pause and restores it afterwards: Pause saves the velocity,
 * angular velocity and kinematic flag, and Resume writes them back.
 */
using UnityEngine;

namespace XX
{
	public class PauseMemItemRigidbody : PauseMemItem
	{
		private Rigidbody2D R2D;
		private Vector2 velocity;
		private float angularVelocity;
		private bool kinematic;
		private bool paused;
		public PauseMemItemRigidbody(Rigidbody2D _R2D)
		{
			this.R2D = _R2D;
		}
		/// <summary>
		/// Stops the body where it is and keeps its speed for Resume.
		/// </summary>
		public override void Pause()
		{
			// Without this guard, a second Pause would save the zeroed velocity and lose the real
			// one.
			if (this.paused)
			{
				return;
			}
			this.paused = true;
			this.velocity = this.R2D.velocity;
			this.angularVelocity = this.R2D.angularVelocity;
			this.kinematic = this.R2D.isKinematic;
			this.R2D.isKinematic = true;
			this.R2D.velocity = Vector2.zero;
			this.R2D.angularVelocity = 0f;
			this.R2D.Sleep();
		}
		public override void Resume()
		{
			if (!this.paused)
			{
				return;
			}
			this.paused = false;
			this.R2D.isKinematic = this.kinematic;
			// Pause put the body to sleep, so it is woken before its velocities are restored.
			this.R2D.WakeUp();
			this.R2D.velocity = this.velocity;
			this.R2D.angularVelocity = this.angularVelocity;
		}
	}
}
