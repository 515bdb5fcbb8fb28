// Stand-in for Unity's AudioMixerGroup: a named output of a mixer.

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}
