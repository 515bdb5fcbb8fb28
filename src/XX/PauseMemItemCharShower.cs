/*
 * Pauses a CharShower by clearing its enabled flag and resumes it by setting the flag again.
 */
using UnityEngine;

namespace XX
{
	public class PauseMemItemCharShower : PauseMemItem
	{
		private CharShower Csw;
		public PauseMemItemCharShower(CharShower _Csw)
		{
			this.Csw = _Csw;
		}
		public override void Pause()
		{
			this.Csw.enabled = false;
		}
		public override void Resume()
		{
			this.Csw.enabled = true;
		}
	}
}
