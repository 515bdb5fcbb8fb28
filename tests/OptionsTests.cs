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
		s.Press("DownArrow"); s.Step(5);
		Log("focus " + Foc());
		s.Press("Z"); s.Step(40);
		Log("focus " + Foc());
		foreach (string k in new[] { "DownArrow", "RightArrow", "DownArrow", "DownArrow", "DownArrow", "LeftArrow", "DownArrow", "DownArrow", "DownArrow" })
		{
			s.Press(k); s.Step(5);
			Log(k + " focus " + Foc() + " AF " + X.AF + " ui " + GM.ui_left + " se " + SND.volume_int);
		}
		foreach (string l in s.Lines) Log(l);
		Log(File.ReadAllText(prefs));
	}
}
