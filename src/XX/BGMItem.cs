using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Collections;
using XX;
using PixelLiner;
namespace XX
{
	public class BGMItem
	{
		public BGMItem(BGMData Data, AudioClip Clip) { }
		public BGMData Data;
		public string key;
		public bool fadeunload;
		public float fadestart;
		public float fadedep;
		public float fadeouting;
		public int fadef;
		public int fademaxt;
		public int getPos() { throw new NotImplementedException(); }
		public bool isPlaying() { throw new NotImplementedException(); }
		public bool isFadeFinished() { throw new NotImplementedException(); }
		public void clearFade(float level) { throw new NotImplementedException(); }
		public void fineVolume() { throw new NotImplementedException(); }
		public void loopCheck(bool f) { throw new NotImplementedException(); }
		public void LoopFinalize(AudioSource Src) { throw new NotImplementedException(); }
		public void PlayDelayedAnotherForLoop(float fade_second, AudioSource Src) { throw new NotImplementedException(); }
		public void PlayPause() { throw new NotImplementedException(); }
		public void UnPauseOrPlay() { throw new NotImplementedException(); }
		public void setOutputGroup(AudioSource Src) { throw new NotImplementedException(); }
		public void setPlayingHead(float second) { throw new NotImplementedException(); }
		public void Stop() { throw new NotImplementedException(); }
		public void Unload() { throw new NotImplementedException(); }
	}
}
