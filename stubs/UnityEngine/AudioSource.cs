// Stand-in for Unity's AudioSource: a clip that plays with the frames; starting it prints "play <clip name>".
using System;
using UnityEngine.Audio;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private bool playing;
		private bool paused;
		private float delay;
		private float time_;

		public bool isPlaying
		{
			get { return this.playing && !this.paused; }
		}

		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public AudioClip clip { get; set; }

		// Seconds into the clip.
		public float time
		{
			get { return this.time_; }
			set
			{
				float len = this.clip == null ? 0f : this.clip.length;
				this.time_ = Math.Clamp(value, 0f, len);
			}
		}

		// From the start of the clip; a disabled or inactive source does not play, as in Unity.
		public void Play()
		{
			this.Begin(0f);
		}

		public void PlayDelayed(float delay)
		{
			this.Begin(delay);
		}

		public void Pause()
		{
			if (this.playing)
			{
				this.paused = true;
			}
		}

		public void UnPause()
		{
			this.paused = false;
		}

		public void Stop()
		{
			this.playing = false;
			this.paused = false;
			this.delay = 0f;
			this.time_ = 0f;
		}

		private void Begin(float delay)
		{
			if (this.clip == null || !this.enabled_ || !Engine.Live(this))
			{
				return;
			}
			this.playing = true;
			this.paused = false;
			this.time_ = 0f;
			this.delay = delay;
			if (delay <= 0f)
			{
				Engine.Output("play " + this.clip.name);
			}
		}

		// One frame of playing.
		internal void Advance(float dt)
		{
			if (!this.playing || this.paused)
			{
				return;
			}
			if (this.delay > 0f)
			{
				this.delay -= dt;
				if (this.delay <= 0f)
				{
					Engine.Output("play " + this.clip.name);
				}
				return;
			}
			this.time_ += dt;
			if (this.time_ >= this.clip.length)
			{
				this.playing = false;
				this.time_ = 0f;
			}
		}

		internal override void EngineDisabled()
		{
			this.Stop();
		}
	}
}
