using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using XX;
using Xunit;

// J9: the options panel behind the title's "option", and the settings it saves.
public class OptionsTests
{
	// Skips the splash, moves right to "option" and opens it; the focus starts on "Full Screen".
	private static void OpenOptions(Session s)
	{
		Kit.Menu(s);
		Kit.Keys(s, "RightArrow", "Z");
		Assert.True(s.RunUntil(() => Kit.Find<OPT>() != null, 10));
		s.Step(30);
	}

	private static AudioSource Playing(string clip)
	{
		return Object.FindObjectsOfType<AudioSource>().Last(a => a.isPlaying && a.clip.name == clip);
	}

	[Fact]
	public void SettingsChosenWithTheKeysAreSavedOnOkAndReadBackAtTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		Session s = new Session(prefs).Start();
		OpenOptions(s);
		// 60fps row, right to 30fps; down to "right", left to "left"; down to the SE meter, one
		// step lower; down past the Bgm meter to "ok"
		Kit.Keys(s, "DownArrow", "RightArrow", "Z", "DownArrow", "DownArrow", "LeftArrow", "Z", "DownArrow", "LeftArrow");
		Assert.Contains("play talk_progress", s.Lines);
		Kit.Keys(s, "DownArrow", "DownArrow", "Z");
		Assert.True(s.RunUntil(() => Kit.Find<OPT>() == null, 40));
		Assert.Equal("2,80,80,0,0", PlayerPrefs.GetString("SC_OPT"));

		s = new Session(prefs).Start();
		Assert.Equal(1, X.AF);
		Assert.True(s.RunUntil(() => Kit.Find<CopyRight>() != null, 30));
		Assert.Equal(2, X.AF);
		Assert.True(GM.ui_left);
		Assert.Equal(80, SND.volume_int);
		Assert.Equal(80, BGM.volume);
		Assert.False(OPT.window_mode);
	}

	[Fact]
	public void AMalformedSavedStringKeepsTheDefaults()
	{
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "SC_OPT\t3;70;60\n");
		Session s = new Session(prefs).Start();
		Assert.True(s.RunUntil(() => Kit.Find<CopyRight>() != null, 30));
		Assert.Equal(1, X.AF);
		Assert.Equal(90, SND.volume_int);
		Assert.Equal(80, BGM.volume);
		Assert.False(GM.ui_left);
		Assert.False(OPT.window_mode);
	}

	[Fact]
	public void TheMetersSetTheVolumeOfTheSoundsAndOfTheMusicPlaying()
	{
		Session s = new Session().Start();
		OpenOptions(s);
		// down through the radio rows to the SE meter, lowered twice
		Kit.Keys(s, "DownArrow", "DownArrow", "DownArrow", "DownArrow", "LeftArrow", "LeftArrow");
		Assert.Equal(70, SND.volume_int);
		Assert.Equal(X.ZSINV(0.7f), Playing("talk_progress").volume, 4);
		// the Bgm meter raised once: the title music already playing follows
		float pre = Playing("sc_title").volume;
		Kit.Keys(s, "DownArrow", "RightArrow");
		Assert.Equal(90, BGM.volume);
		Assert.Equal(pre * X.ZSINV(0.9f) / X.ZSINV(0.8f), Playing("sc_title").volume, 4);
		Kit.Keys(s, Enumerable.Repeat("LeftArrow", 10).ToArray());
		Assert.Equal(0, BGM.volume);
		Assert.Equal(0f, Playing("sc_title").volume);
	}
}
