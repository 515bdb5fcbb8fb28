/*
 * Pauses by deactivating the wrapped GameObject with SetActive(false) and resumes by reactivating
 * it with SetActive(true).
 */
using UnityEngine;

namespace XX
{
	public class PauseMemItemGameObject : PauseMemItem
	{
		private GameObject Gob;
		public PauseMemItemGameObject(GameObject _Gob)
		{
			this.Gob = _Gob;
		}
		public override void Pause()
		{
			this.Gob.SetActive(false);
		}
		public override void Resume()
		{
			this.Gob.SetActive(true);
		}
	}
}
