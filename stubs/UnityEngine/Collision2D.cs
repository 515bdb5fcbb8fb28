// Stand-in for Unity's Collision2D: what OnCollisionEnter2D / OnCollisionStay2D receive.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collision2D(GameObject other)
		{
			this.gameObject = other;
		}

		// The other object.
		public GameObject gameObject { get; }
	}
}
