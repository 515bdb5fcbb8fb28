/*
 * Records objects to be paused together and forwards each Pause or Resume call to every recorded
 * item, in the order they were added. Adding only records; nothing changes until Pause is called,
 * and items are never removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// A group of things paused and resumed together: behaviours are disabled, a GameObject's
	/// MeshRenderer is hidden, a MultiMeshRenderer is deactivated.
	/// </summary>
	public class PauseMemContainer
	{
		/// <summary>
		/// Resume turns on every renderer the MultiMeshRenderer made, including any that were off
		/// before Pause.
		/// </summary>
		private class PauseMemItemMultiMeshRenderer : PauseMemItem
		{
			private MultiMeshRenderer Mmrd;
			public PauseMemItemMultiMeshRenderer(MultiMeshRenderer _Mmrd)
			{
				this.Mmrd = _Mmrd;
			}
			public override void Pause()
			{
				this.Mmrd.deactivate();
			}
			public override void Resume()
			{
				this.Mmrd.activate();
			}
		}

		private readonly List<PauseMemItem> AItem = new List<PauseMemItem>();

		public void Add(MonoBehaviour Mb)
		{
			this.AItem.Add(new PauseMemItemMonoBehaviour(Mb));
		}

		public void AddM(GameObject Gob)
		{
			// The MeshRenderer is looked up once, here, so the GameObject needs one when it is
			// added.
			this.AItem.Add(new PauseMemItemMeshRenderer(Gob.GetComponent<MeshRenderer>()));
		}

		public void AddM(MultiMeshRenderer Mmrd)
		{
			this.AItem.Add(new PauseMemItemMultiMeshRenderer(Mmrd));
		}

		public void Pause()
		{
			for (int i = 0; i < this.AItem.Count; i++)
			{
				this.AItem[i].Pause();
			}
		}

		public void Resume()
		{
			for (int i = 0; i < this.AItem.Count; i++)
			{
				this.AItem[i].Resume();
			}
		}
	}
}
