using Player;
using XX;
using Xunit;

// J10: the staff roll, from the title menu to the advert and back to Title.
public class StaffRollTests
{
	private static string State(StaffRoll r)
	{
		return Kit.Field<object>(r, "state").ToString();
	}

	private static StaffRoll Roll(Session s)
	{
		Assert.True(s.RunUntil(() => Kit.Find<StaffRoll>() != null && State(Kit.Find<StaffRoll>()) == "MAIN", 60));
		return Kit.Find<StaffRoll>();
	}

	[Fact]
	public void StaffrollOnTheTitleMenuLoadsTheStaffrollScene()
	{
		Session s = Kit.WithScores("0,0,0,0,0,0,0,0,0,128").Start();
		Kit.Menu(s);
		// start, option, then down to staffroll
		s.Press("RightArrow");
		s.Step(5);
		s.Press("DownArrow");
		s.Step(5);
		s.Press("Z");
		Assert.True(s.RunUntil(() => s.Printed("scene Staffroll"), 150));
		int i = s.Lines.IndexOf("scene Staffroll");
		Roll(s);
		Assert.Contains("play sn_ending", s.Lines.GetRange(i, s.Lines.Count - i));
	}

	[Fact]
	public void HoldingZScrollsToTheAdvertSoonerWhichWaitsForAKeyThenFadesBackToTitle()
	{
		Session s = new Session().Start("Staffroll");
		StaffRoll r = Roll(s);
		s.Step(900);
		Assert.Equal("MAIN", State(r));
		Assert.True(s.RunUntil(() => State(r) == "AD", 1500));

		s = new Session().Start("Staffroll");
		r = Roll(s);
		s.Hold("Z", 870);
		Assert.True(s.RunUntil(() => State(r) == "AD", 900));
		Assert.True(s.Printed("play cancel"));
		s.Step(300);
		Assert.Equal("AD", State(r));
		s.Press("Z");
		s.Step();
		Assert.Equal("TRANSPOSE", State(r));
		Assert.True(s.Printed("play talk_progress"));
		int f = s.Frame;
		Assert.True(s.RunUntil(() => s.Printed("scene Title"), 200));
		Assert.InRange(s.Frame - f, 60, 100);
	}
}
