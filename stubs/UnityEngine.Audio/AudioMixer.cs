// Stand-in for Unity's AudioMixer: its groups, found by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		internal readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

		// The groups whose name starts with subPath.
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			return this.groups.FindAll(g => g.name.StartsWith(subPath, StringComparison.Ordinal)).ToArray();
		}
	}
}
