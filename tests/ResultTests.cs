/*
 * Plays stages through Steer and reads GM.ResView's private Btns and state by name. It checks what
 * the result screen shows and saves: the sounds and title mesh for a clear or a failure, the
 * SC_SCORE string in PlayerPrefs, which second button appears and whether it is locked, and where
 * each button leads. The last test calls SCX directly to check that lower scores do not replace a
 * saved best.
 */
using Player;
using UnityEngine;
using XX;
using Xunit;

// J7 the result screen, J8 the high score and unlocks, J12 the endless stage.
public class ResultTests
{
	/// <summary>
	/// The result screen's button row; index 1 is the second button, which is nextstage or
	/// staffroll in these tests.
	/// </summary>
	private static BtnContainer<aBtn> Btns()
	{
		return Kit.Field<BtnContainer<aBtn>>(GM.ResView, "Btns");
	}

	// Steps until the result screen has come and its buttons are in place.
	private static void ToButtons(Session s)
	{
		// 4000 frames is about 67 s at the stub's fixed 60 frames a second.
		Assert.True(s.RunUntil(() => GM.ResView.isActive(), 4000));
		s.Step(200);
	}

	[Fact]
	public void AClearedStageIsSavedUnlocksEndlessAndNextStageStartsTheNextOneFresh()
	{
		// The seeded string ends in 254; clearing stage 0 writes its score into the first field,
		// turns the last field into 255 and announces endless.
		Session s = Steer.Stage(Kit.WithScores("0,0,0,0,0,0,0,0,0,254"), 0);
		Assert.True(Steer.CatchUntil(s, () => GM.ResView.isActive(), 4000));
		int score = GM.getScore();
		Assert.True(GM.isStageCleared());
		s.Step(200);
		Assert.True(s.Printed("play result_masterup"));
		// a quad for each letter of "MASTER UP !!"; its font has no space
		Assert.Equal(4 * "MASTERUP!!".Length, Kit.Verts(Kit.Field<MeshDrawer>(GM.ResView, "MdTitle")));
		Assert.True(s.Printed("announce: endless"));
		Assert.Equal(score + ",0,0,0,0,0,0,0,0,255", PlayerPrefs.GetString("SC_SCORE"));

		// After a clear, nextstage is the second button, drawn with the highlighted skin and
		// focused; Z moves to stage 1 with score, stars and clock reset.
		aBtn Next = Btns().Get(1);
		Assert.Equal("nextstage", Next.title);
		Assert.Equal("normal_hilighted", Next.skin);
		Assert.Equal("nextstage", Kit.Focused());
		s.Press("Z");
		Assert.True(s.RunUntil(() => s.Printed("stagenum:1"), 200));
		Assert.Equal(1, GM.Stt.stagenum);
		Assert.Equal(0, GM.getScore());
		Assert.Equal(0, GM.getStarCount());
		Assert.Equal(GM.Stt.Info.firsttimelevel, GM.getClockValue(true));
		Assert.False(GM.ResView.isActive());
	}

	[Fact]
	public void AFailureLocksNextStageShowsTheRankRangesAndRetriesTheSameStage()
	{
		// Left to run to its results, stage 0 fails here, so no clear is saved and the last field
		// of SC_SCORE stays 0.
		Session s = Steer.Stage(new Session(), 0);
		ToButtons(s);
		Assert.False(GM.isStageCleared());
		Assert.True(s.Printed("play result_failure"));
		Assert.True(s.Printed("play rankview"));
		Assert.EndsWith(",0", PlayerPrefs.GetString("SC_SCORE"));
		aBtn Next = Btns().Get(1);
		Assert.Equal("nextstage", Next.title);
		Assert.True(Kit.Field<bool>(Next, "is_locked"));
		Assert.Equal("retry", Kit.Focused());

		// the locked button takes the focus but not the push
		s.Press("RightArrow");
		s.Step(2);
		Assert.Equal("nextstage", Kit.Focused());
		s.Press("Z");
		s.Step(30);
		// Z on the locked button starts nothing: no gameinit sound within 30 frames, and the
		// screen stays in its START state.
		Assert.False(s.Printed("play gameinit"));
		Assert.Equal("START", Kit.Field<object>(GM.ResView, "state").ToString());

		s.Press("UpArrow");
		s.Step(2);
		Assert.Equal("question", Kit.Focused());
		s.Press("Z");
		s.Step(40);
		RankDescShower Desc = Kit.Find<RankDescShower>();
		Assert.NotNull(Desc);
		Assert.True(Desc.isActive());
		// MdR holds 7 quads, which is 28 vertices; MdC only needs to be non-empty.
		Assert.Equal(4 * 7, Kit.Verts(Kit.Field<MeshDrawer>(Desc, "MdR")));
		Assert.True(Kit.Verts(Kit.Field<MeshDrawer>(Desc, "MdC")) > 0);
		// Only lines printed after this count are searched, so an earlier cancel sound cannot
		// satisfy the check.
		int played = s.Lines.Count;
		s.Press("Z");
		s.Step(40);
		Assert.Contains("play cancel", s.Lines.GetRange(played, s.Lines.Count - played));
		Assert.Null(Kit.Find<RankDescShower>());
		Assert.Equal("retry", Kit.Focused());
		s.Press("Z");
		Assert.True(s.RunUntil(() => !GM.ResView.isActive(), 200));
		// Retry restarts stage 0 from frame 0 with the score reset.
		Assert.Equal(0, GM.Stt.stagenum);
		Assert.Equal(0, GM.Stt.frame);
		Assert.Equal(0, GM.getScore());
	}

	[Fact]
	public void AnEndlessRunEndedByMorningSavesItsScoreAndOffersTheStaffRoll()
	{
		// Stage 8 is the endless stage: its score goes into the ninth field of SC_SCORE, and the
		// second button is an unlocked, focused staffroll that loads the Staffroll scene.
		Session s = Steer.Stage(new Session(), 8);
		Assert.True(Steer.CatchUntil(s, () => GM.getScore() > 0, 2000));
		ToButtons(s);
		Assert.True(s.Printed("morning comes"));
		Assert.Equal("0,0,0,0,0,0,0,0," + GM.getScore() + ",0", PlayerPrefs.GetString("SC_SCORE"));
		aBtn Roll = Btns().Get(1);
		Assert.Equal("staffroll", Roll.title);
		Assert.False(Kit.Field<bool>(Roll, "is_locked"));
		Assert.Equal("staffroll", Kit.Focused());
		s.Press("Z");
		Assert.True(s.RunUntil(() => s.Printed("scene Staffroll"), 200));
	}

	[Fact]
	public void BackToTitleFromTheResultLoadsTitle()
	{
		Session s = Steer.Stage(new Session(), 0);
		ToButtons(s);
		// From the failure's retry focus, one Down press reaches backtotitle.
		s.Press("DownArrow");
		s.Step(2);
		Assert.Equal("backtotitle", Kit.Focused());
		s.Press("Z");
		Assert.True(s.RunUntil(() => s.Printed("scene Title"), 200));
	}

	[Fact]
	public void TheStageFrameAuraDrawsWithTheTintedMaterial()
	{
		Session s = Steer.Stage(new Session(), 0);
		s.Step(10);
		// The aura's SpriteRenderer must hold the same Material instance that UiBg keeps as
		// MtrWakuAula, not a copy.
		Assert.Same(Kit.Field<Material>(Kit.Find<UiBg>(), "MtrWakuAula"), GameObject.Find("UiBgWakuAula").GetComponent<SpriteRenderer>().material);
	}

	[Fact]
	public void TheBestScoreIsKeptAndEachUnlockIsAnnouncedOnce()
	{
		// Starts straight at Title and waits for MTRX to be prepared before SCX is used.
		Session s = new Session().Start("Title");
		s.RunUntil(() => MTRX.prepared, 60);
		SCX.readScoreString("0,0,0,0,0,0,0,0,71000,127");
		// Against the stored 71000, both 72000 and 90000 set a new best and 500 does not, leaving
		// 90000; for stage 7, 100 is kept over the later 50.
		SCX.setHiScore(8, 72000, false);
		SCX.setHiScore(8, 90000, false);
		SCX.setHiScore(8, 500, false);
		Assert.Equal(90000, SCX.getHiScore(8));
		SCX.setHiScore(7, 100, true);
		SCX.setHiScore(7, 50, true);
		// Each unlock is announced once and in this order, even though stage 8 gets two new bests.
		Assert.Equal(new[] { "announce: omake", "announce: endless" }, s.Lines.FindAll(l => l.StartsWith("announce")));
		Assert.Equal("0,0,0,0,0,0,0,100,90000,255", PlayerPrefs.GetString("SC_SCORE"));
	}
}
