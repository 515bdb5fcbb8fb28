using Player;
using XX;
using Xunit;

// J1, J2, J13: the copyright splash, the title menu and quit.
public class TitleTests
{
	[Fact]
	public void Probe()
	{
		Session s = new Session().Start();
		Assert.True(s.RunUntil(() => Kit.Find<CopyRight>() != null, 200));
		int f0 = s.Frame;
		CopyRight cr = Kit.Find<CopyRight>();
		Assert.True(s.RunUntil(() => Kit.Find<TitleSelector>() != null, 700));
		System.Console.WriteLine("splash frames " + (s.Frame - f0));
		s.Step(200);
		var btns = Kit.Field<BtnContainer<aBtn>>(Kit.Find<TitleSelector>(), "Btns");
		for (int i = 0; i < btns.Length; i++) System.Console.WriteLine(btns.Get(i).title + " " + Kit.Field<bool>(btns.Get(i), "is_locked") + " " + btns.Get(i).transform.position);
		foreach (var l in s.Lines) System.Console.WriteLine(l);
	}
}
