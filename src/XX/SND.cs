/*
 * Plays named audio clips through a fixed pool of 16 channels, each routed to one of four mixer
 * groups. init1 builds the pool, then fills the clip table from a CSV list and from a resource
 * folder. play picks a channel and stops the oldest copies of a clip that is over its limit.
 * runSound clears channels that have finished. The public bit mask active_bit is the shared record
 * of which channels are busy.
 */
using UnityEngine.Audio;
using UnityEngine;
using System.Collections.Generic;
using System;
using XX;

namespace XX
{
	public class SND
	{
		private static Dictionary<string, SndItem> ORes;
		private static GameObject InstBase;
		private static AudioMixer Lsn;
		public static float volume01 = 1f;
        private static int volume_int_ = 90;
		private const int SOUND_GROUP_MAX = 4;
		private const int SOUND_DUPE = 4;
		private const int SOUND_MAX = 16;
		private static int sound_cur;
		/// <summary>
		/// Bit i is set while ASndChannel[i] holds a playing item. play, stop and runSound keep it
		/// in step with the channels.
		/// </summary>
		public static int active_bit;
		private static SndChannel[] ASndChannel;
		private const int SOUND_ITEM_BUFFER_DEFAULT = 4;
		public SND()
		{
		}
		public static void init1()
		{
            if (X.DEBUGNOSND) return;
            // Assigning through the property runs its setter, so volume01 is derived from the
            // starting value of 90.
            volume_int = volume_int_;
			ORes = new Dictionary<string, SndItem>();
			Lsn = Resources.Load("MainAudioMixer") as AudioMixer;
			InstBase = Resources.Load<GameObject>("Effect/SndChannel");
			ASndChannel = new SndChannel[SOUND_MAX];
			for (int i = 0; i < SOUND_MAX; i++)
			{
				GameObject gameObject = new GameObject("SndChannel-" + i);
				gameObject.transform.SetParent(IN.Trs);
				gameObject.isStatic = true;
                gameObject.SetActive(false);
                AudioSource As = gameObject.AddComponent<AudioSource>();
				// Channels cycle through four mixer groups by i % 4, so channel 5 uses the same
				// group as channel 1.
				ASndChannel[i] = new SndChannel(gameObject, As, Lsn.FindMatchingGroups("Sound" + X.spr0(i % SOUND_GROUP_MAX, 2, '0'))[0]);
			}
			LoadSoundInfo(Resources.Load<TextAsset>("Basic/Data/_snd"));
			// This runs after the CSV load, and AssignSound skips names already present, so CSV
			// settings win over folder defaults.
			AssignSound("Snd");
		}
		public static void LoadSoundInfo(TextAsset _LT)
		{
            if (X.DEBUGNOSND) return;
			CsvReader csvReader = new CsvReaderA(_LT.text, true);
			string dir = string.Empty;
			while (csvReader.read())
			{
				string cmd = csvReader.cmd;
				if (csvReader.cmd == "/*" || csvReader.cmd == "/*___")
				{
					dir = csvReader.getIndex((csvReader.cmd == "/*") ? 2 : 1);
					if (dir.IndexOf("/") == -1)
					{
						X.de("SND.LoadSoundInfo :: ディレクトリ名には/を含めて下さい");
						dir = string.Empty;
					}
				}
				else
				{
					if (dir == string.Empty)
					{
						X.de("SND.LoadSoundInfo :: ディレクトリ名を入力すること");
						continue;
					}
					int max = (int)csvReader.Nm(1, SOUND_ITEM_BUFFER_DEFAULT);
					AudioClip audioClip = Resources.Load<AudioClip>(dir + cmd);
					if (audioClip == null)
					{
						X.de("SND.LoadSoundInfo :: サウンドが見つかりません:" + dir + cmd);
						continue;
					}
					// A repeated name overwrites the earlier entry. A nonzero column 2 sets the
					// item's flag, and column 1 gives its limit.
					ORes[cmd] = new SndItem(audioClip, max, csvReader.Nm(2, 0f) != 0f);
				}
			}
		}
		public static void AssignSound(string dir_name)
		{
            if (X.DEBUGNOSND) return;
			AudioClip[] AClip = Resources.LoadAll<AudioClip>(dir_name);
			int i = 0;
			int n = AClip.Length;
			while (i < n)
			{
				AudioClip audioClip = AClip[i];
				if (!ORes.ContainsKey(audioClip.name))
				{
					ORes[audioClip.name] = new SndItem(audioClip, SOUND_ITEM_BUFFER_DEFAULT, false);
				}
				i++;
			}
		}
		public static void play(string sname)
		{
            if (X.DEBUGNOSND) return;
			SndItem sndItem;
			if (!ORes.TryGetValue(sname, out sndItem) || sndItem == null)
			{
				return;
			}
			SND.play(sndItem);
		}
		public static void play(SndItem Snd)
		{
			// With play_max 4 and play_cnt 4, stop is asked to end 4 - 4 + 1 = 1 copy.
			if (Snd.play_cnt >= Snd.play_max)
			{
				if (Snd.cant_stop_presound)
				{
					return;
				}
				SND.stop(Snd, Snd.play_cnt - Snd.play_max + 1);
			}
			SndChannel sndChannel = null;
			for (int i = 0; i < SOUND_MAX; i++)
			{
				int bit = 1 << i;
				if ((SND.active_bit & bit) == 0)
				{
					// A free channel is taken only while the cursor's channel is busy. Once the
					// cursor moves to that free channel, the test fails, so the first free channel
					// wins. The loop still runs on so the duplicate check sees every active
					// channel.
					if ((SND.active_bit & 1 << SND.sound_cur) != 0)
					{
						sndChannel = SND.ASndChannel[i];
						SND.sound_cur = i;
					}
				}
				else
				{
					SndChannel sndChannel2 = SND.ASndChannel[i];
					if (sndChannel2.Snd == Snd && sndChannel2.play_first)
					{
						return;
					}
				}
			}
			if (sndChannel == null)
			{
				// If no free channel was chosen, the cursor's channel is used, stopping whatever
				// it holds.
				sndChannel = SND.ASndChannel[SND.sound_cur];
			}
			int bit_cur = 1 << SND.sound_cur;
			if (sndChannel.Snd != null)
			{
				SND.active_bit &= ~bit_cur;
				sndChannel.Stop(false);
			}
			if (sndChannel.Play(Snd))
			{
				SND.active_bit |= bit_cur;
			}
			if (++SND.sound_cur >= SOUND_MAX)
			{
				SND.sound_cur = 0;
			}
		}
		public static void stop(SndItem Snd, int count = -1)
		{
            if (X.DEBUGNOSND) return;
			if (count == 0)
			{
				return;
			}
			for (int i = 0; i < SOUND_MAX; i++)
			{
				// The scan starts just after the cursor and wraps around; with sound_cur 14 the
				// order is 15, 0, 1 … 14.
				int ch = (SND.sound_cur + 1 + i) % SOUND_MAX;
				int bit = 1 << ch;
				if ((SND.active_bit & bit) != 0)
				{
					SndChannel sndChannel = SND.ASndChannel[ch];
					if (sndChannel.Snd == Snd)
					{
						sndChannel.Stop(false);
						SND.active_bit &= ~bit;
						// The default of -1 never reaches zero here, so every matching channel is
						// stopped.
						count--;
						if (count == 0)
						{
							return;
						}
					}
				}
			}
		}
		public static void runSound()
		{
            if (X.DEBUGNOSND) return;
			for (int i = 0; i < SOUND_MAX; i++)
			{
				int bit = 1 << i;
				if ((SND.active_bit & bit) != 0)
				{
					SndChannel sndChannel = SND.ASndChannel[i];
					// A channel stays marked active until its run call returns false.
					if (!sndChannel.run())
					{
						SND.active_bit &= ~bit;
					}
				}
			}
		}

        public static int volume_int { 
            get { 
                return volume_int_; 
            } 
            set {
                volume_int_ = value;
                SND.volume01 = X.ZSINV(volume_int_ / 100f);
            } 
        }
	}
}
