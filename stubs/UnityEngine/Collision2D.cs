// Stand-in for Unity's Collision2D: what OnCollisionEnter2D / OnCollisionStay2D receive.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collision2D(Collider2D other)
		{
			Rigidbody2D rb = other.attachedRigidbody;
			this.gameObject = rb != null ? rb.gameObject : other.gameObject;
		}

		// The other object: its body's object, or the other collider's object when it has no body.
		public GameObject gameObject { get; }
	}
}
