/*
 * Wraps one AudioSource and its GameObject as a playback slot that starts disabled. Play loads an
 * SndItem's clip, activates the slot and raises the item's play_cnt. run reports whether audio is
 * still playing and releases the slot once it has ended. Stop deactivates both and undoes the
 * count.
 */
using UnityEngine;

namespace XX
{
	public class SndChannel
	{
		public readonly AudioSource Channel;
		public readonly GameObject Gob;
		public SndChannel(GameObject _Gob, AudioSource _Aud, UnityEngine.Audio.AudioMixerGroup Grp)
		{
			this.Channel = _Aud;
			this.Gob = _Gob;
			this.Channel.outputAudioMixerGroup = Grp;
			this.Channel.enabled = false;
		}
		public bool Play(SndItem _Snd)
		{
			if (_Snd == null)
			{
				return false;
			}
			this.Snd = _Snd;
			this.Channel.enabled = true;
			this.Gob.SetActive(true);
			this.Channel.clip = this.Snd.Clip;
			this.Channel.Play();
			this.Channel.volume = SND.volume01;
			this.Snd.play_cnt++;
			this.play_first = true;
			return true;
		}
		/// <summary>
		/// run passes true because playback has already ended; play_cnt drops only while an item is
		/// attached, so repeated Stops never lower it twice.
		/// </summary>
		public void Stop(bool do_not_stop_channel = false)
		{
			if (!do_not_stop_channel)
			{
				this.Channel.Stop();
			}
			this.Gob.SetActive(false);
			this.Channel.enabled = false;
			if (this.Snd != null)
			{
				this.Snd.play_cnt--;
				this.Snd = null;
			}
		}
		public bool run()
		{
			// play_first stays true only from Play until the next run call.
			this.play_first = false;
			if (!this.Channel.isPlaying)
			{
				this.Stop(true);
				return false;
			}
			return true;
		}
		public SndItem Snd;
		public bool play_first;
	}
}
