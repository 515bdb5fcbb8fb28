// Stand-in for Unity's Component: a part of a GameObject.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObject_;
		// Awake sent, Start sent, and OnEnable sent (and not yet undone by OnDisable).
		internal bool awoken;
		internal bool started;
		internal bool enableSent;

		public GameObject gameObject
		{
			get { return this.gameObject_; }
		}

		public Transform transform
		{
			get { return this.gameObject_.transform; }
		}

		public string tag
		{
			get { return this.gameObject_.tag; }
		}

		public T GetComponent<T>()
		{
			return this.gameObject_.GetComponent<T>();
		}

		// What the engine itself does when the component stops running (disabled, deactivated, destroyed).
		internal virtual void EngineDisabled()
		{
		}
	}
}
