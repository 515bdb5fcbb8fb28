// Stand-in for Unity's AudioClip: a sound's name and length (read from its WAV header).

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal AudioClip(string name, int samples, int frequency, int channels)
		{
			this.name = name;
			this.samples = samples;
			this.frequency = frequency;
			this.channels = channels;
		}

		// Seconds.
		public float length
		{
			get { return this.frequency == 0 ? 0f : (float)this.samples / this.frequency; }
		}

		public int samples { get; }
		public int frequency { get; }
		public int channels { get; }
	}
}
