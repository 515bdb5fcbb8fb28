/*
 * Holds a clip, a play limit and a live play_cnt that SndChannel raises in Play and lowers in
 * Stop.
 */
using UnityEngine;

namespace XX
{
	public class SndItem
	{
		public SndItem(AudioClip _Clip, int _play_max, bool _cant_stop_presound = false)
		{
			this.Clip = _Clip;
			this.play_max = _play_max;
			this.cant_stop_presound = _cant_stop_presound;
		}
		public readonly AudioClip Clip;
		public int play_cnt;
		public bool cant_stop_presound;
		public readonly int play_max = 2;
	}
}
