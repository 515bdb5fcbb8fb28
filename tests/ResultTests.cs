using System;
using Player;
using XX;
using Xunit;
using Xunit.Abstractions;

public class ResultTests
{
	private readonly ITestOutputHelper o;
	public ResultTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore7()
	{
		Session s = Steer.Stage(Kit.WithScores("0,0,0,0,0,0,0,0,0,127"), 7);
		bool ok = Steer.CatchUntil(s, () => GM.ResView.isActive(), 20000);
		o.WriteLine("result " + ok + " frame " + s.Frame + " cleared " + GM.isStageCleared() + " score " + GM.getScore() + " stars " + GM.getStarCount() + " norma " + GM.Stt.Info.norma);
		s.Step(200);
		o.WriteLine("prefs " + UnityEngine.PlayerPrefs.GetString("SC_SCORE"));
		foreach (var l in s.Lines) if (!l.StartsWith("play")) o.WriteLine(l);
	}

	[Fact]
	public void Explore8()
	{
		Session s = Steer.Stage(new Session(System.IO.Path.GetTempFileName()), 8);
		Steer.CatchUntil(s, () => GM.getScore() > 0, 3000);
		o.WriteLine("frame " + s.Frame + " score " + GM.getScore());
		bool ok = s.RunUntil(() => GM.ResView.isActive(), 20000);
		o.WriteLine("result " + ok + " frame " + s.Frame + " cleared " + GM.isStageCleared() + " score " + GM.getScore() + " stars " + GM.getStarCount());
		s.Step(200);
		o.WriteLine("prefs " + UnityEngine.PlayerPrefs.GetString("SC_SCORE"));
		var btns = Kit.Field<BtnContainer<aBtn>>(GM.ResView, "Btns");
		for (int i = 0; btns != null && i < btns.Length; i++) { var b = btns.Get(i); o.WriteLine(b.title + " " + b.skin + " " + b.transform.position + " locked " + Kit.Field<bool>(b, "is_locked") + " focused " + (Kit.Field<aBtn>(typeof(aBtn), "Focused") == b)); }
		foreach (var l in s.Lines) if (!l.StartsWith("play sc_")) o.WriteLine(l);
	}
}
