// Stand-in for Unity's Behaviour: a component that can be enabled and disabled.

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabled_ = true;

		// OnEnable / OnDisable follow when the component is alive on an active object.
		public bool enabled
		{
			get { return this.enabled_; }
			set
			{
				if (this.enabled_ == value)
				{
					return;
				}
				this.enabled_ = value;
				if (value)
				{
					Engine.SendEnable(this);
				}
				else
				{
					Engine.SendDisable(this);
				}
			}
		}
	}
}
