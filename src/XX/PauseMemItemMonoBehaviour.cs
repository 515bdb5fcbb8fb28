/*
 * Pauses by disabling the wrapped MonoBehaviour, so Unity stops calling its Update, and resumes by
 * re-enabling it.
 */
using UnityEngine;

namespace XX
{
	public class PauseMemItemMonoBehaviour : PauseMemItem
	{
		private MonoBehaviour Mb;
		public PauseMemItemMonoBehaviour(MonoBehaviour _Mb)
		{
			this.Mb = _Mb;
		}
		public override void Pause()
		{
			this.Mb.enabled = false;
		}
		public override void Resume()
		{
			this.Mb.enabled = true;
		}
	}
}
