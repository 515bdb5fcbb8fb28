using System.Linq;
using Player;
using UnityEngine;
using XX;
using Xunit;

// J1 the copyright splash, J2 the title menu, J13 quit.
public class TitleTests
{
	// Vertices the effect drew on its last drawing frame.
	private static int EffectVerts(Effect Ef)
	{
		MeshDrawerContainer Con = Kit.Field<MeshDrawerContainer>(Ef, "MdCon");
		MeshDrawer[] AMd = Kit.Field<MeshDrawer[]>(Con, "AMd");
		int n = Kit.Field<int>(Con, "pre_draw_max");
		return AMd.Take(n).Sum(Kit.Verts);
	}

	private static string[] Titles(BtnContainer<aBtn> Btns)
	{
		return Enumerable.Range(0, Btns.Length).Select(i => Btns.Get(i).title).ToArray();
	}

	[Fact]
	public void SplashDrawsItsLineLetterByLetterRunsItsEffectsAndEndsAt550()
	{
		Session s = new Session().Start();
		Assert.True(s.RunUntil(() => Kit.Find<CopyRight>() != null, 30));
		CopyRight Cr = Kit.Find<CopyRight>();
		int f0 = s.Frame;
		Effect Over = Kit.Field<Effect>(Cr, "EFOverLay");
		Effect Top = Kit.Field<Effect>(Cr, "EFTopStars");
		MeshDrawer MdString = Kit.Field<MeshDrawer>(Cr, "MdString");
		Assert.Equal(new[] { "copyright_brighter" }, Kit.Running(Over));
		Assert.Equal(new[] { "cr_stars_fill", "cr_stars_fill_s", "cr_stars_stroke", "cr_stars_fill2", "cr_stars_stroke2" }, Kit.Running(Top));

		s.Step(20);
		int half = Kit.Verts(MdString);
		Assert.InRange(half, 4, 4 * 48);
		Assert.True(EffectVerts(Over) > 0);
		s.Step(80);
		Assert.Equal(4 * "Copyright (c) 2019 callevel.U / Welretro Presents".Length, Kit.Verts(MdString));
		Assert.True(EffectVerts(Top) > 0);

		// fill2 and stroke2 start at 410 and 440, the glow at 420
		s.Step(360 - (s.Frame - f0));
		Assert.Equal(new[] { "cr_stars_fill2", "cr_stars_stroke2" }, Kit.Running(Top));
		s.Step(100);
		Assert.True(EffectVerts(Top) > 0);
		Assert.True(EffectVerts(Over) > 0);

		Assert.True(s.RunUntil(() => Kit.Find<TitleSelector>() != null, 200));
		Assert.Equal(550, s.Frame - f0);
		Assert.False(Cr.runDraw());
		s.Step();
		Assert.Null(Kit.Find<CopyRight>());
		// its buffer cameras and the top stars' effect went with it
		Assert.Equal(new[] { "Main Camera", "TitleMain", "stage" }, Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null).Select(g => g.name).OrderBy(n => n, System.StringComparer.Ordinal).ToArray());
	}

	[Fact]
	public void ZDuringTheSplashEndsItAtOnceAndOpensTheMenu()
	{
		Session s = new Session().Start();
		Assert.True(s.RunUntil(() => Kit.Find<CopyRight>() != null, 30));
		s.Step(100);
		s.Press("Z");
		s.Step(2);
		Assert.Null(Kit.Find<CopyRight>());
		Assert.NotNull(Kit.Find<TitleSelector>());
		Assert.DoesNotContain("play enter_small", s.Lines);
	}

	[Fact]
	public void MenuHoldsStartOptionAndALockedOmakeOnAnEmptySaveOverRadiantStars()
	{
		Session s = new Session().Start();
		BtnContainer<aBtn> Btns = Kit.Menu(s);
		Assert.Equal(new[] { "start", "option", "omake", "quit" }, Titles(Btns));
		Assert.True(Kit.Field<bool>(Btns.Get("omake"), "is_locked"));
		Assert.False(Kit.Field<bool>(Btns.Get("start"), "is_locked"));
		Effect Stars = Kit.Field<Effect>(Kit.Find<TitleSelector>(), "EFStars");
		Assert.NotNull(Stars.getRunningPtcST("title_radiant_stars"));
		Assert.True(Kit.Running(Stars).Length > 1);
		Assert.True(EffectVerts(Stars) > 0);
	}

	[Fact]
	public void StaffrollJoinsTheMenuOnceStage7IsCleared()
	{
		Session s = Kit.WithScores("0,0,0,0,0,0,0,0,0,128");
		s.Start();
		BtnContainer<aBtn> Btns = Kit.Menu(s);
		Assert.Equal(new[] { "start", "option", "omake", "staffroll", "quit" }, Titles(Btns));
		Assert.Equal(5, Btns.Get("quit").carr_index);
		Vector3[] P = Enumerable.Range(0, Btns.Length).Select(i => Btns.Get(i).transform.position).ToArray();
		Assert.Equal(P.Length, P.Distinct().Count());
		Assert.All(P, p => Assert.InRange(p.y * IN.ppu, -IN.hh, 0f));
	}

	[Fact]
	public void ZOnTheLockedOmakeDoesNothingAndOnStartOpensTheStageSelector()
	{
		Session s = new Session().Start();
		Kit.Menu(s);
		s.Press("DownArrow");
		s.Step(2);
		Assert.Equal("omake", Kit.Focused());
		s.Press("Z");
		s.Step(10);
		Assert.False(s.Quit);
		Assert.DoesNotContain("play enter_small", s.Lines);
		Assert.Null(Kit.Find<StageSelector>());
		Assert.Null(Kit.Find<OPT>());
		s.Press("UpArrow");
		s.Step(2);
		s.Press("Z");
		s.Step(10);
		Assert.Contains("play enter_small", s.Lines);
		Assert.NotNull(Kit.Find<StageSelector>());
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		Session s = new Session().Start();
		Kit.Menu(s);
		s.Press("RightArrow");
		s.Step(2);
		s.Press("DownArrow");
		s.Step(2);
		s.Press("Z");
		s.Step(10);
		Assert.True(s.Quit);
	}
}
