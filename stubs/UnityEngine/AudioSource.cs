using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; }
		public bool playOnAwake { get; set; }
		public float volume { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public AudioClip clip { get; set; }
		public void Play() { throw new NotImplementedException(); }
		public void Stop() { throw new NotImplementedException(); }
	}
}
