/*
 * Pauses by disabling the wrapped MeshRenderer so it is not drawn, and resumes by enabling it
 * again.
 */
using UnityEngine;

namespace XX
{
	public class PauseMemItemMeshRenderer : PauseMemItem
	{
		private MeshRenderer Mr;
		public PauseMemItemMeshRenderer(MeshRenderer _Mr)
		{
			this.Mr = _Mr;
		}
		public override void Pause()
		{
			this.Mr.enabled = false;
		}
		public override void Resume()
		{
			this.Mr.enabled = true;
		}
	}
}
