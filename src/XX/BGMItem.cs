/*
 * A static owner map keeps one BGMItem per AudioSource: own takes a source, stops it and strips it
 * from its previous owner through lose, and sets the clip; release drops the entry only for the
 * item that owns it. Src is the playing source, SrcLoop the copy scheduled for the loop, and
 * SrcPaused the source that a pause stopped. loopCheck moves an item through BGM.LoopInit and then
 * BGM.LoopFinalize.
 */
using System.Collections.Generic;
using UnityEngine;

namespace XX
{
	/// <summary>
	/// A music clip played on one of BGM's two AudioSources. The fade fields are driven by BGM;
	/// fineVolume turns the fade level and BGM.volume01 into the source volume. Near the clip's end
	/// a copy is scheduled on the other source (BGM.LoopInit) and takes over when the first one
	/// stops (BGM.LoopFinalize), so the music loops.
	/// </summary>
	public class BGMItem
	{
		/// <summary>
		/// With 0.25 s or less left, the copy is asked for: a 60 s clip at time 59.8 gives rest 0.2
		/// and LoopInit(this, 0.2).
		/// </summary>
		private const float LOOP_PREPARE_SECOND = 0.25f;
		private static readonly Dictionary<AudioSource, BGMItem> OSourceOwner = new Dictionary<AudioSource, BGMItem>();

		public BGMData Data;
		public string key;
		public bool fadeunload;
		public float fadestart;
		public float fadedep;
		public float fadeouting;
		public int fadef;
		public int fademaxt;
		private AudioClip Clip;
		private AudioSource Src;
		private AudioSource SrcLoop;
		private AudioSource SrcPaused;
		private bool paused;
		private float pause_time;

		public BGMItem(BGMData Data, AudioClip Clip)
		{
			this.Data = Data;
			this.Clip = Clip;
			this.key = Data.key;
			this.clearFade(1f);
		}

		public int getPos()
		{
			if (this.Src == null)
			{
				return 0;
			}
			// Milliseconds: a source time of 1.5 s gives 1500.
			return (int)(this.Src.time * 1000f);
		}

		public bool isPlaying()
		{
			// The loop copy counts too, so the item stays playing through the hand-over after Src
			// ends.
			return this.Src != null && (this.Src.isPlaying || (this.SrcLoop != null && this.SrcLoop.isPlaying));
		}

		public bool isFadeFinished()
		{
			// A fade with fademaxt 0, as clearFade leaves it, is finished at once.
			return this.fadef >= this.fademaxt;
		}

		public void clearFade(float level)
		{
			this.fadeouting = level;
			this.fadestart = level;
			this.fadedep = level;
			this.fadef = 0;
			this.fademaxt = 0;
		}

		public void fineVolume()
		{
			// Clamped before scaling: fadeouting 1.3 with volume01 0.5 gives 0.5, set on both
			// sources so the copy matches.
			float volume = X.MMX(0f, this.fadeouting, 1f) * BGM.volume01;
			if (this.Src != null)
			{
				this.Src.volume = volume;
			}
			if (this.SrcLoop != null)
			{
				this.SrcLoop.volume = volume;
			}
		}

		/// <summary>
		/// f is true while a loop copy is scheduled for this item.
		/// </summary>
		public void loopCheck(bool f)
		{
			if (this.Src == null || this.paused)
			{
				return;
			}
			if (f)
			{
				// The copy takes over only once the old source has stopped.
				if (!this.Src.isPlaying)
				{
					BGM.LoopFinalize(this);
				}
				return;
			}
			if (this.Src.isPlaying)
			{
				float rest = this.Clip.length - this.Src.time;
				if (rest <= LOOP_PREPARE_SECOND)
				{
					BGM.LoopInit(this, rest);
				}
			}
		}

		public void LoopFinalize(AudioSource Src)
		{
			// The old source is released and stopped unless it is the one taking over.
			if (this.Src != null && this.Src != Src)
			{
				this.release(this.Src, true);
			}
			this.Src = Src;
			this.SrcLoop = null;
			this.own(Src);
		}

		public void PlayDelayedAnotherForLoop(float fade_second, AudioSource Src)
		{
			this.own(Src);
			this.SrcLoop = Src;
			this.fineVolume();
			// A negative delay becomes 0, so the copy starts at once.
			Src.PlayDelayed(X.Mx(fade_second, 0f));
		}

		public void PlayPause()
		{
			// A scheduled copy is dropped so it cannot start during the pause.
			this.stopLoop();
			if (this.Src != null && this.Src.isPlaying)
			{
				this.pause_time = this.Src.time;
				this.Src.Pause();
				this.SrcPaused = this.Src;
				this.paused = true;
			}
		}

		public void UnPauseOrPlay()
		{
			if (this.Src == null)
			{
				return;
			}
			if (this.paused)
			{
				this.paused = false;
				// If another item took the paused source, the current Src plays again from the
				// saved time.
				if (this.SrcPaused == this.Src)
				{
					this.Src.UnPause();
					return;
				}
				this.Src.Play();
				this.Src.time = this.pause_time;
				return;
			}
			if (!this.Src.isPlaying)
			{
				this.Src.Play();
			}
		}

		/// <summary>
		/// Plays this item on Src from now on; the item that used Src before loses it.
		/// </summary>
		public void setOutputGroup(AudioSource Src)
		{
			if (this.Src != Src)
			{
				if (this.Src != null)
				{
					this.release(this.Src, true);
				}
				this.Src = Src;
			}
			this.own(Src);
		}

		public void setPlayingHead(float second)
		{
			if (this.Src == null)
			{
				return;
			}
			this.paused = false;
			if (!this.Src.isPlaying)
			{
				this.Src.Play();
			}
			this.Src.time = second;
		}

		public void Stop()
		{
			this.paused = false;
			this.stopLoop();
			if (this.Src != null)
			{
				this.Src.Stop();
				this.Src.time = 0f;
			}
		}

		public void Unload()
		{
			this.Stop();
			if (this.Src != null)
			{
				// Stop has already stopped the source, so it is released without another stop.
				this.release(this.Src, false);
				this.Src = null;
			}
			this.SrcPaused = null;
		}

		private void own(AudioSource S)
		{
			BGMItem Owner;
			if (BGMItem.OSourceOwner.TryGetValue(S, out Owner) && Owner != this)
			{
				// The previous owner forgets every reference to the source before this item reuses
				// it.
				Owner.lose(S);
				S.Stop();
			}
			BGMItem.OSourceOwner[S] = this;
			if (S.clip != this.Clip)
			{
				S.clip = this.Clip;
			}
		}

		private void release(AudioSource S, bool stop)
		{
			BGMItem Owner;
			// Only the owner removes the entry, so a source that another item already took keeps
			// playing.
			if (BGMItem.OSourceOwner.TryGetValue(S, out Owner) && Owner == this)
			{
				BGMItem.OSourceOwner.Remove(S);
				if (stop)
				{
					S.Stop();
				}
			}
		}

		private void lose(AudioSource S)
		{
			if (this.Src == S)
			{
				this.Src = null;
			}
			if (this.SrcLoop == S)
			{
				this.SrcLoop = null;
			}
			if (this.SrcPaused == S)
			{
				this.SrcPaused = null;
			}
		}

		private void stopLoop()
		{
			if (this.SrcLoop != null)
			{
				AudioSource srcLoop = this.SrcLoop;
				this.SrcLoop = null;
				this.release(srcLoop, true);
			}
		}
	}
}
