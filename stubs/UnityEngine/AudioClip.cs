// Stand-in for Unity's AudioClip: a sound's name and length (read from its WAV header).

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		// Seconds.
		public float length { get; }
	}
}
