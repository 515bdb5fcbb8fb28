/*
 * Plays background music as a static service: it reads track metadata from a text asset, loads
 * audio clips into a cache as needed, and cross-fades between tracks on two AudioSources routed to
 * separate mixer groups. Callers stage a track with load and then switch with replace, which fades
 * the current track out and the staged one in. runBGM is expected once per frame; it advances the
 * beat counter and, every fourth IN.totalframe, steps the volume ramps and finishes or unloads
 * faded tracks. cur_bgm, next_bgm, CurMusic and the two dictionaries are shared state that stop
 * and UnloadBgm keep consistent.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Audio;

namespace XX
{
	public class BGM
	{
		/// <summary>
		/// Metadata by track key, filled by bgmDataInit; load rejects any key missing here.
		/// </summary>
		private static Dictionary<string, BGMData> OBgmData;

		/// <summary>
		/// Loaded tracks by key; UnloadBgm removes an entry when it releases the clip.
		/// </summary>
		private static Dictionary<string, BGMItem> OMusic;

		/// <summary>
		/// Tracks whose volume is ramping; runBGM steps each one and drops it once its fade
		/// finishes.
		/// </summary>
		private static Dictionary<string, BGMItem> OMusicFading;

		private static AudioMixerGroup OutputChannel0;

		private static AudioMixerGroup OutputChannel1;

		private static AudioSource Source0;

		private static AudioSource Source1;

		private static BGMItem BGMForLoop;

		/// <summary>
		/// Index (0 or 1) of the source the next started track uses; it flips after each start and
		/// loop finalization, so consecutive tracks alternate sources and can overlap while
		/// cross-fading.
		/// </summary>
		private static int cur_channel;

		public static float volume01 = 1f;

		private static BGMItem CurMusic;

		public static float cur_bpm = 150f;

		public static float nextbeattiming;

		/// <summary>
		/// Frames counted since the last beat; nextbeattiming is the frame count at which the next
		/// beat fires.
		/// </summary>
		public static float beatt;

		public static int beatcount;

		private static int beatpos_remind_i;

		private static int beatpos_remind_max;

		/// <summary>
		/// Queued frame gaps for upcoming beats, used from beatpos_remind_i up to
		/// beatpos_remind_max before the beat is recomputed from the play position.
		/// </summary>
		private static uint[] ABeatPos;

		public static Flagger Half;

		public const int fadingTimeDefault = 120;

		/// <summary>
		/// Multiplier on fade targets while Half is active.
		/// </summary>
		private const float halfBgmLevel = 0.65f;

		private static readonly float harfBgmLevel = 0.35f;

		private static int volume_ = 80;

		/// <summary>
		/// An empty string means no track, both here and in next_bgm.
		/// </summary>
		private static string cur_bgm = string.Empty;

		private static string next_bgm = string.Empty;

		private static FnFlaggerCall cd;

		private static FnFlaggerCall ce;

		/// <summary>
		/// Must run before any other member, because it creates the dictionaries; the two sources
		/// are parented to IN._stage.
		/// </summary>
		public static void initBgm()
		{
			OBgmData = new Dictionary<string, BGMData>();
			OMusic = new Dictionary<string, BGMItem>();
			OMusicFading = new Dictionary<string, BGMItem>();
			ABeatPos = new uint[0];
			Half = new Flagger(FnFineHalf, FnFineHalf);
			bgmDataInit(Resources.Load<TextAsset>("Basic/Data/_bgm"));
			AudioMixer Mixer = Resources.Load("MainAudioMixer") as AudioMixer;
			OutputChannel0 = Mixer.FindMatchingGroups("Music0")[0];
			OutputChannel1 = Mixer.FindMatchingGroups("Music1")[0];
			for (int i = 0; i < 2; i++)
			{
				GameObject gameObject = new GameObject("BGM-Source" + i);
				gameObject.transform.SetParent(IN._stage.transform);
				gameObject.isStatic = true;
				AudioSource audioSource = gameObject.AddComponent<AudioSource>();
				audioSource.playOnAwake = false;
				audioSource.outputAudioMixerGroup = ((i == 0) ? OutputChannel0 : OutputChannel1);
				if (i == 0)
				{
					Source0 = audioSource;
				}
				else
				{
					Source1 = audioSource;
				}
			}
			// Reassigning the stored percent runs the setter, which computes volume01.
			volume = volume_;
		}

		public static void bgmDataInit(TextAsset _LT)
		{
			CsvReader csvReader = new CsvReader(_LT.text, CsvReader.RegSpace, true);
			int index = 0;
			Regex regex = new Regex("^\\w+$");
			BGMData Data = null;
			string key = string.Empty;
			while (csvReader.read())
			{
				if (csvReader.cmd == "/*" || csvReader.cmd == "/*___")
				{
					key = csvReader.getIndex(csvReader.cmd == "/*" ? 2 : 1);
					if (!regex.Match(key).Success)
					{
						continue;
					}
					if (!OBgmData.ContainsKey(key))
					{
						OBgmData[key] = (Data = new BGMData(key, index++));
					}
					else
					{
						Data = OBgmData[key];
					}
				}
				else if (Data != null)
				{
					Data.setValue(csvReader.cmd, csvReader.slice_join(1, " ", string.Empty));
				}
			}
			key = string.Empty;
		}

		/// <summary>
		/// Returns null under X.DEBUGNOSND, for an unknown key, or when the clip is absent; a
		/// cached track gets its fade reset to full level.
		/// </summary>
		public static BGMItem load(string name)
		{
			if (X.DEBUGNOSND)
			{
				return null;
			}
			if (!OBgmData.ContainsKey(name))
			{
				X.de("BGMがありません " + name);
				return null;
			}
			BGMData dat = OBgmData[name];
			BGMItem Music;
			if (!OMusic.ContainsKey(name))
			{
				AudioClip audioClip = Resources.Load<AudioClip>("Music/" + name);
				if (audioClip == null)
				{
					X.de("BGMファイルがありません Music/" + name);
					return null;
				}
				OMusic[name] = (Music = new BGMItem(dat, audioClip));
			}
			else
			{
				Music = OMusic[name];
				Music.clearFade(1f);
			}
			// Staging a different name unloads the previous staged track unless it is the current
			// one, so only one staged-but-not-playing clip stays loaded.
			if (name != next_bgm)
			{
				if (next_bgm != string.Empty && next_bgm != cur_bgm)
				{
					UnloadBgm(next_bgm);
				}
				next_bgm = name;
			}
			return Music;
		}

		/// <summary>
		/// Both times are at least 1, and the fade-in time defaults to the fade-out time. For
		/// example, replace(30) fades the current track to 0 over 30 frames and the staged track up
		/// over 30. If nothing new is staged, the current track is simply faded back up to 1.
		/// </summary>
		public static void replace(int fadeoutTime = 1, int fadeinTime = -1, bool _unload = true)
		{
			fadeoutTime = X.Mx(fadeoutTime, 1);
			fadeinTime = ((fadeinTime <= 0) ? fadeoutTime : fadeinTime);
			if (next_bgm == cur_bgm)
			{
				X.dl("replase BGM: next_bgm is same");
			}
			else
			{
				if (cur_bgm != string.Empty)
				{
					fadeout(cur_bgm, fadeoutTime, 0f, _unload);
				}
				cur_bgm = next_bgm;
				if (next_bgm == string.Empty)
				{
					X.dl("replase BGM: next_bgm is empty");
					return;
				}
			}
			fadein(cur_bgm, fadeinTime, 1f);
		}

		/// <summary>
		/// When pos_reset is true the track is rewound; otherwise it is paused. runBGM passes
		/// do_not_remove_from_fading while it enumerates OMusicFading and removes the entries
		/// afterwards.
		/// </summary>
		public static void stop(string __bgm = "", bool pos_reset = true, bool unload = true, bool do_not_remove_from_fading = false)
		{
			if (TX.noe(__bgm))
			{
				__bgm = cur_bgm;
			}
			if (!OMusic.ContainsKey(__bgm))
			{
				return;
			}
			BGMItem Music = OMusic[__bgm];
			if (next_bgm == __bgm)
			{
				next_bgm = string.Empty;
			}
			if (pos_reset)
			{
				Music.Stop();
			}
			else
			{
				Music.PlayPause();
			}
			if (BGMForLoop == Music)
			{
				BGMForLoop = null;
			}
			if (!do_not_remove_from_fading)
			{
				if (unload)
				{
					UnloadBgm(__bgm);
				}
				else
				{
					OMusicFading.Remove(__bgm);
				}
			}
		}

		/// <summary>
		/// A positive starting_second seeks to that point, 0 rewinds and plays, and a negative
		/// value resumes from any pause. If the clip fails to load, the track's bpm is still
		/// adopted for beat tracking.
		/// </summary>
		private static void playBgmInner(string __bgm = "", float starting_second = 0f, float fadeoutTo = 1f)
		{
			if (TX.noe(__bgm))
			{
				__bgm = cur_bgm;
			}
			BGMItem Music;
			if (!OMusic.ContainsKey(__bgm))
			{
				Music = load(__bgm);
				if (Music == null)
				{
					if (OBgmData.ContainsKey(__bgm))
					{
						cur_bpm = OBgmData[__bgm].bpm;
					}
					next_bgm = string.Empty;
					return;
				}
			}
			else
			{
				Music = OMusic[__bgm];
			}
			try
			{
				BGMData Data = OBgmData[__bgm];
				Music.fadeouting = fadeoutTo;
				Music.fadeunload = false;
				Music.setOutputGroup((cur_channel == 0) ? Source0 : Source1);
				Music.fineVolume();
				BGMForLoop = null;
				// The flip makes the next start or loop use the other source.
				cur_channel = 1 - cur_channel;
				if (starting_second > 0f)
				{
					Music.setPlayingHead(starting_second);
				}
				else
				{
					if (starting_second == 0f)
					{
						Music.Stop();
					}
					Music.UnPauseOrPlay();
				}
				cur_bgm = __bgm;
				cur_bpm = Data.bpm;
				next_bgm = string.Empty;
				CurMusic = Music;
				if (Data.check_beat)
				{
					// With beatt and nextbeattiming both 1 and the queue emptied, the next
					// beatCheck fires at once and resynchronizes from the play position.
					nextbeattiming = 1f;
					beatcount = 0;
					beatRefine(false);
				}
			}
			catch
			{
				X.dl("start BGM - ERROR! (bgmId:" + __bgm + ") ");
			}
		}

		/// <summary>
		/// Acts only on tracks already in OMusic, so load must come first. A stopped track starts
		/// at dep (times 0.65 under Half) when the time is 1 or less; otherwise it starts at
		/// dep×0.1 and fadeout ramps it up, for example from 0.1 to 1 over 120 frames.
		/// </summary>
		public static void fadein(string __bgm = "", int fadeoutTime = -1, float dep = 1f, float set_play_start_time = -1f)
		{
			__bgm = (TX.noe(__bgm) ? cur_bgm : __bgm);
			if (!OMusic.ContainsKey(__bgm))
			{
				return;
			}
			BGMItem Music = OMusic[__bgm];
			fadeoutTime = ((fadeoutTime < 0) ? fadingTimeDefault : fadeoutTime);
			Music.fadeunload = false;
			if (!Music.isPlaying())
			{
				playBgmInner(__bgm, (set_play_start_time < 0f) ? (-1f) : set_play_start_time, (fadeoutTime <= 1) ? (dep * (Half.isActive() ? halfBgmLevel : 1f)) : (dep * 0.1f));
			}
			fadeout(__bgm, fadeoutTime, dep, false);
		}

		public static void fadeout(string __bgm = "", int fadeoutTime = -1, float dep = 0f, bool _unload = true)
		{
			__bgm = (TX.noe(__bgm) ? cur_bgm : __bgm);
			if (!OMusic.ContainsKey(__bgm))
			{
				return;
			}
			BGMItem Music = OMusic[__bgm];
			fadeoutTime = ((fadeoutTime < 0) ? fadingTimeDefault : fadeoutTime);
			// The target is scaled here, so every caller's dep is relative to the Half level.
			dep *= ((Half.isActive() ? halfBgmLevel : 1f));
			if (Music.isPlaying())
			{
				Music.fadef = 0;
				Music.fadedep = dep;
				if (fadeoutTime == 0)
				{
					Music.fadeouting = Music.fadedep;
					Music.fineVolume();
				}
				else
				{
					Music.fademaxt = X.Mx(fadeoutTime, 1);
					// The ramp starts from the current level, and a NaN level counts as 0.
					Music.fadestart = ((!float.IsNaN(Music.fadeouting)) ? Music.fadeouting : 0f);
					OMusicFading[Music.key] = Music;
				}
			}
			else
			{
				Music.fadeouting = (Music.fadedep = dep);
			}
			// Passing false leaves an earlier unload flag in place.
			if (_unload)
			{
				Music.fadeunload = true;
			}
		}

		public static void startFading(BGMItem S)
		{
			OMusicFading[S.key] = S;
		}

		/// <summary>
		/// Clears every reference to the track (staged, current, CurMusic, pending loop) before it
		/// releases the clip.
		/// </summary>
		public static void UnloadBgm(string __bgm = "")
		{
			if (TX.noe(__bgm))
			{
				__bgm = cur_bgm;
			}
			if (!OMusic.ContainsKey(__bgm))
			{
				return;
			}
			BGMItem Music = OMusic[__bgm];
			if (next_bgm == __bgm)
			{
				next_bgm = string.Empty;
			}
			if (cur_bgm == __bgm)
			{
				cur_bgm = string.Empty;
				CurMusic = null;
			}
			if (BGMForLoop == Music)
			{
				BGMForLoop = null;
			}
			Music.Unload();
			OMusic.Remove(__bgm);
			OMusicFading.Remove(__bgm);
		}

		/// <summary>
		/// Registered for both activation and deactivation of Half; it refades the current track
		/// toward full level over 90 frames, and fadeout applies the 0.65 factor while Half is
		/// active.
		/// </summary>
		public static void FnFineHalf(Flagger Flg)
		{
			fadeout(cur_bgm, 90, 1f, _unload: false);
		}

		public static int getPos()
		{
			if (CurMusic == null)
			{
				return 0;
			}
			return CurMusic.getPos();
		}

		public static int volume
		{
			get
			{
				return volume_;
			}
			// Stores a percent; only CurMusic is refreshed, so call fineVolume() to update other
			// playing tracks.
			set
			{
				volume_ = value;
				volume01 = X.ZSINV((float)volume_ / 100f);
				if (CurMusic != null)
				{
					CurMusic.fineVolume();
				}
			}
		}

		public static void fineVolume()
		{
			foreach (KeyValuePair<string, BGMItem> oMusic in OMusic)
			{
				BGMItem Music = oMusic.Value;
				if (Music.isPlaying())
				{
					Music.fineVolume();
				}
			}
		}

		public static void runBGM()
		{
			if (CurMusic == null || CurMusic.Data.check_beat)
			{
				beatCheck(-1, 1);
			}
			// Fades advance only on every fourth frame, which is why fadef grows by 4 and stays
			// measured in frames.
			if ((IN.totalframe & 3) != 0)
			{
				return;
			}
			string[] AFinished = null;
			foreach (KeyValuePair<string, BGMItem> oMusicFading in OMusicFading)
			{
				string key = oMusicFading.Key;
				BGMItem Music = oMusicFading.Value;
				Music.fadef += 4;
				Music.fadeouting = Music.fadestart + X.ZLINE(Music.fadef, Music.fademaxt) * (Music.fadedep - Music.fadestart);
				if (Music.isFadeFinished())
				{
					// Finished keys are collected and handled after the loop, because changing a
					// Dictionary during enumeration throws.
					if (AFinished == null)
					{
						AFinished = new string[1] { key };
					}
					else
					{
						X.push(ref AFinished, key);
					}
					if (Music.fadedep <= 0f)
					{
						// A track faded to silence is rewound if it is marked for unload and
						// paused if not.
						stop(Music.key, Music.fadeunload, Music.fadeunload, do_not_remove_from_fading: true);
						continue;
					}
					Music.clearFade(Music.fadeouting);
				}
				Music.fineVolume();
			}
			if (AFinished != null)
			{
				int n = AFinished.Length;
				for (int i = 0; i < n; i++)
				{
					BGMItem Music = OMusic[AFinished[i]];
					if (Music.isFadeFinished())
					{
						if (Music.fadedep <= 0f && Music.fadeunload)
						{
							UnloadBgm(AFinished[i]);
						}
						else
						{
							Music.fadeunload = false;
							OMusicFading.Remove(AFinished[i]);
						}
					}
				}
			}
			if (CurMusic != null)
			{
				CurMusic.loopCheck(BGMForLoop == CurMusic);
			}
		}

		/// <summary>
		/// Uses the source at cur_channel, which is the one the current track is not on, and only
		/// if that source is idle; a fade of 0 or less finalizes at once.
		/// </summary>
		public static void LoopInit(BGMItem B, float fade_second)
		{
			AudioSource audioSource = ((cur_channel != 0) ? Source1 : Source0);
			if (!audioSource.isPlaying)
			{
				B.PlayDelayedAnotherForLoop(fade_second, audioSource);
				BGMForLoop = B;
				if (fade_second <= 0f)
				{
					LoopFinalize(B);
				}
			}
		}

		public static void LoopFinalize(BGMItem B)
		{
			if (BGMForLoop == B)
			{
				BGMForLoop = null;
				B.LoopFinalize((cur_channel == 0) ? Source0 : Source1);
				cur_channel = 1 - cur_channel;
			}
		}

		public static bool isLoopStacked(BGMItem B)
		{
			return BGMForLoop == B;
		}

		public static AudioSource getAnotherSource(AudioSource Source)
		{
			return (Source == Source0) ? Source1 : Source0;
		}

		/// <summary>
		/// Empties the beat queue, so the next beat is recomputed from the play position.
		/// </summary>
		public static bool beatRefine(bool execution = true)
		{
			beatt = nextbeattiming;
			beatpos_remind_i = beatpos_remind_max;
			return execution ? beatCheck(-1) : true;
		}

		public static bool beatCheck(int nextRefine = -4, int plusaf = 1)
		{
			beatt += (float)plusaf;
			if (beatt >= nextbeattiming)
			{
				beatcount++;
				if (beatpos_remind_i < beatpos_remind_max)
				{
					// The new wait is the queued gap minus any overshoot past the beat, since
					// beatt is then reset to 0.
					nextbeattiming += (0f - beatt) + (float)ABeatPos[beatpos_remind_i++];
				}
				else if (CurMusic != null && CurMusic.isPlaying())
				{
					// pos is handled as milliseconds. At 150 bpm, beat_ms is 400; for pos 1030,
					// ofs is (1230 % 400) - 200 = -170, rest_ms is 570, and the next beat comes in
					// 34.2 frames.
					int pos = getPos() + CurMusic.Data.shift;
					if (pos >= 0)
					{
						float beat_ms = 60000f / cur_bpm;
						int beat_msi = (int)beat_ms;
						int ofs = (pos + beat_msi / 2) % beat_msi - beat_msi / 2;
						float rest_ms = beat_ms - (float)ofs;
						nextbeattiming = rest_ms * 60f / 1000f;
						beatcount = X.IntR((float)pos / beat_ms);
						// A nextRefine of -n queues n-1 gaps; the default -4 queues 3. Each gap is
						// taken from a running frame total, so truncation does not add up: at 140
						// bpm (428 ms) the totals are 25, 51 and 77, which gives gaps of 25, 26
						// and 26.
						if (nextRefine < -1)
						{
							beatpos_remind_i = 0;
							int queued = 0;
							pos += (int)rest_ms;
							nextRefine = -nextRefine - 1;
							int beat_pos = pos;
							beatpos_remind_max = 0;
							if (ABeatPos.Length < nextRefine)
							{
								System.Array.Resize(ref ABeatPos, nextRefine);
							}
							while (--nextRefine >= 0)
							{
								beat_pos += beat_msi;
								int total = (beat_pos - pos) * 60 / 1000;
								int gap = total - queued;
								ABeatPos[beatpos_remind_max] = (uint)gap;
								queued += gap;
								beatpos_remind_max++;
							}
						}
					}
					else
					{
						// Before the shifted start (pos < 0), the wait is derived from
						// Time.deltaTime and bpm instead.
						nextbeattiming = Time.deltaTime * 60f * 60f * 60f / cur_bpm;
					}
				}
				else
				{
					nextbeattiming = Time.deltaTime * 60f * 60f * 60f / cur_bpm;
				}
				beatt = 0f;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fraction of the way to the next beat; beatt resets to 0 on each beat.
		/// </summary>
		public static float getBeatLevel()
		{
			return beatt / nextbeattiming;
		}
	}
}
