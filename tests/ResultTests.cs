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
	public void Explore()
	{
		Session s = new Session(System.IO.Path.GetTempFileName());
		GM.start_stage = 0;
		s.Start("GameMain");
		bool ok = s.RunUntil(() => GM.ResView != null && GM.ResView.isActive(), 6000);
		o.WriteLine("result " + ok + " frame " + s.Frame + " state " + Kit.Field<object>(GM.ResView, "state"));
		s.Step(200);
		o.WriteLine("rv state " + Kit.Field<object>(GM.ResView, "state") + " t " + Kit.Field<int>(GM.ResView, "t"));
		var btns = Kit.Field<BtnContainer<aBtn>>(GM.ResView, "Btns");
		o.WriteLine("btns " + (btns == null ? "null" : btns.Length.ToString()));
		for (int i = 0; btns != null && i < btns.Length; i++) { var b = btns.Get(i); o.WriteLine(b.title + " " + b.transform.position + " locked " + Kit.Field<bool>(b, "is_locked") + " focused " + (Kit.Field<aBtn>(typeof(aBtn), "Focused") == b)); }
		foreach (var l in s.Lines) o.WriteLine(l);
	}
}
