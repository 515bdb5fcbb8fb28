/*
 * Base pausable item: setEnable(true) calls Resume, false calls Pause; both do nothing here.
 */
using UnityEngine;

namespace XX
{
	public class PauseMemItem
	{
		public PauseMemItem()
		{
		}
		public virtual void Pause()
		{
		}
		public virtual void Resume()
		{
		}
		public void setEnable(bool f)
		{
			if (f)
			{
				this.Resume();
			}
			else
			{
				this.Pause();
			}
		}
	}
}
