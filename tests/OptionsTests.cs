using System.IO;
using Player;
using UnityEngine;
using XX;
using Xunit;

public class OptionsTests
{
	static void Log(string s) { File.AppendAllText("/tmp/sel/probe.txt", s + "\n"); }
	static string Foc()
	{
		var f = typeof(aBtn).GetField("Focused", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null) as aBtn;
		return f == null ? "null" : f.title + "@" + f.transform.position;
	}

	[Fact]
	public void Probe()
	{
		File.WriteAllText("/tmp/sel/probe.txt", "");
		string prefs = Path.GetTempFileName();
		Session s = new Session(prefs).Start();
		s.Step(60); s.Press("Z"); s.Step(60);
		Log("focus " + Foc());
		s.Press("RightArrow"); s.Step(5);
		Log("focus " + Foc());
		s.Press("Z"); s.Step(40);
		Log("focus " + Foc());
		foreach (string k in new[] { "DownArrow", "RightArrow", "Z", "DownArrow", "DownArrow", "Z", "DownArrow", "LeftArrow", "DownArrow", "DownArrow", "Z" })
		{
			s.Press(k); s.Step(5);
			Log(k + " focus " + Foc() + " AF " + X.AF + " ui " + GM.ui_left + " se " + SND.volume_int);
		}
		foreach (string l in s.Lines) Log(l);
		Log(File.ReadAllText(prefs));
	}

	[Fact]
	public void ProbeVol()
	{
		Session s = new Session(Path.GetTempFileName()).Start();
		s.RunUntil(() => s.Printed("play sc_title"), 200);
		s.Step(30);
		foreach (var a in Object.FindObjectsOfType<AudioSource>()) if (a.isPlaying) Log("playing " + a.clip.name + " vol " + a.volume);
		BGM.volume = 50;
		foreach (var a in Object.FindObjectsOfType<AudioSource>()) if (a.isPlaying) Log("after playing " + a.clip.name + " vol " + a.volume + " z " + X.ZSINV(0.5f));
		SND.volume_int = 30; SND.play("enter");
		foreach (var a in Object.FindObjectsOfType<AudioSource>()) if (a.isPlaying) Log("snd playing " + a.clip.name + " vol " + a.volume + " z " + X.ZSINV(0.3f));
		s.Step(200);
		foreach (var a in Object.FindObjectsOfType<AudioSource>()) if (a.isPlaying) Log("later playing " + a.clip.name + " vol " + a.volume);
	}
}
