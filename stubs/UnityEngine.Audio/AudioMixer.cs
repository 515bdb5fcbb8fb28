using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		public AudioMixerGroup[] FindMatchingGroups(string subPath) { throw new NotImplementedException(); }
	}
}
