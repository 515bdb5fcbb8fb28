using System;
using Player;
using XX;
using Xunit;
using Xunit.Abstractions;

public class PauseTests
{
	private readonly ITestOutputHelper o;
	public PauseTests(ITestOutputHelper o) { this.o = o; }

	float Vol() { var a = Kit.Field<UnityEngine.AudioSource>(typeof(BGM), "Source0"); var b = Kit.Field<UnityEngine.AudioSource>(typeof(BGM), "Source1"); return Math.Max(a.isPlaying ? a.volume : 0, b.isPlaying ? b.volume : 0); }

	[Fact]
	public void Explore()
	{
		Session s = Steer.Stage(new Session(System.IO.Path.GetTempFileName()), 0);
		Steer.CatchUntil(s, () => GM.getScore() > 0, 1500);
		s.Step(30);
		o.WriteLine("frame " + s.Frame + " score " + GM.getScore() + " clock " + GM.getClockValue(true) + " vol " + Vol() + " player " + GM.CS.transform.position);
		s.Hold("RightArrow", 200);
		s.Step(5);
		// the pause button by mouse
		var pb = GM.UiBtnPause;
		var cam = UnityEngine.Camera.main;
		var w0 = cam.ScreenToWorldPoint(UnityEngine.Vector3.zero); var w1 = cam.ScreenToWorldPoint(new UnityEngine.Vector3(1,1,0)); var sp = new UnityEngine.Vector3((pb.transform.position.x - w0.x)/(w1.x-w0.x), (pb.transform.position.y - w0.y)/(w1.y-w0.y), 0);
		o.WriteLine("pause button at " + pb.transform.position + " screen " + sp + " skin " + pb.get_Skin().w + "x" + pb.get_Skin().h);
		s.LoadKeyScript(s.Frame + " Mouse0 1 " + sp.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + sp.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
		s.Step(3);
		o.WriteLine("paused " + GM.isPause() + " player " + GM.CS.transform.position);
		s.Step(90);
		o.WriteLine("after 90 vol " + Vol() + " player " + GM.CS.transform.position + " clock " + GM.getClockValue(true));
		s.Hold("UpArrow"); s.Step(1); s.Hold("UpArrow"); 
		s.Step(5);
		o.WriteLine("focused " + Kit.Field<aBtn>(typeof(aBtn), "Focused")?.title);
		s.Press("Z");
		s.RunUntil(() => !GM.isPause(), 300);
		o.WriteLine("frame " + s.Frame + " paused " + GM.isPause() + " score " + GM.getScore() + " clock " + GM.getClockValue(true) + " first " + GM.Stt.Info.firsttimelevel + " sttframe " + GM.Stt.frame + " vol " + Vol());
		s.Step(100);
		o.WriteLine("vol " + Vol());
		foreach (var l in s.Lines) if (!l.StartsWith("play sc_")) o.WriteLine(l);
	}
}
