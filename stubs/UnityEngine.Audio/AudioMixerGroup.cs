// Stand-in for Unity's AudioMixerGroup: a named output of a mixer.
using System;
using UnityEngine;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}
