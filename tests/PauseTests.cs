/*
 * Starts stage 0 through Steer and checks the pause menu. Esc or the on-screen pause button must
 * freeze the falling stars, the clock and the player, and lower the music. X, retry and back to
 * title must each leave the pause as named, and Esc during a lost stage's fade must not leave the
 * pause open. Menu focus is moved with arrow presses and read back with Kit.Focused.
 */
using System;
using Player;
using UnityEngine;
using XX;
using Xunit;

// J6 the pause menu during a stage.
public class PauseTests
{
	/// <summary>
	/// BGM keeps two private AudioSources; a stopped one counts as 0 and the louder playing one is
	/// taken, so the reading follows whichever source carries the track.
	/// </summary>
	private static float MusicVolume()
	{
		AudioSource A = Kit.Field<AudioSource>(typeof(BGM), "Source0");
		AudioSource B = Kit.Field<AudioSource>(typeof(BGM), "Source1");
		return Math.Max(A.isPlaying ? A.volume : 0f, B.isPlaying ? B.volume : 0f);
	}

	[Fact]
	public void EscStopsTheStageAndXResumesItWhereItStopped()
	{
		Session s = Steer.Stage(new Session(), 0);
		DropObject Star = null;
		// Waits up to 1000 frames for a star that has finished preparing and is below y 3, so its
		// fall can be seen to stop and resume.
		Assert.True(s.RunUntil(() => (Star = Steer.Nearest(GM.OBJ.STAR)) != null && Kit.Field<int>(Star, "prepare") <= 0 && Star.transform.position.y < 3f, 1000));
		float vol = MusicVolume();
		// RightArrow is held for 300 frames, so the player's x would change if input reached the
		// stage during the pause.
		s.Hold("RightArrow", 300);
		s.Press("Escape");
		s.Step(2);
		Assert.True(GM.isPause());
		Assert.True(s.Printed("play cancel"));
		float y = Star.transform.position.y, clock = GM.getClockValue(true), x = GM.CS.transform.position.x;
		// cancel keys are ignored for the first 10 frames of the menu
		s.Press("X");
		s.Step(100);
		Assert.True(GM.isPause());
		Assert.Equal(y, Star.transform.position.y);
		Assert.Equal(clock, GM.getClockValue(true));
		Assert.Equal(x, GM.CS.transform.position.x);
		// Paused music plays at 0.65 of its level, for example 0.8 becomes 0.52; 60 frames after
		// resuming it is back at the full level.
		Assert.Equal(vol * 0.65f, MusicVolume(), 3);

		s.Press("X");
		Assert.True(s.RunUntil(() => !GM.isPause(), 70));
		s.Step(10);
		Assert.True(Star.transform.position.y < y);
		Assert.True(GM.getClockValue(true) > clock);
		s.Step(60);
		Assert.Equal(vol, MusicVolume(), 3);
	}

	[Fact]
	public void HoldingEscOpensThePauseOnceAndKeepsIt()
	{
		Session s = Steer.Stage(new Session(), 0);
		s.Step(200);
		// Holding Escape for 60 frames neither reopens nor closes the pause: exactly one cancel
		// sound is printed.
		s.Hold("Escape", 60);
		s.Step(80);
		Assert.True(GM.isPause());
		Assert.Single(s.Lines.FindAll(l => l.Contains("play cancel")));
	}

	[Fact]
	public void RetryFromThePauseStartsTheStageOver()
	{
		Session s = Steer.Stage(new Session(), 0);
		Assert.True(Steer.CatchUntil(s, () => GM.getScore() > 0, 1500));
		s.Press("Escape");
		s.Step(30);
		// From the pause menu's starting focus, two Up presses reach retry, which restarts stage 0
		// with score and stars at 0 and the clock at the stage's firsttimelevel.
		s.Press("UpArrow");
		s.Step(2);
		s.Press("UpArrow");
		s.Step(2);
		Assert.Equal("retry", Kit.Focused());
		s.Press("Z");
		Assert.True(s.RunUntil(() => !GM.isPause(), 100));
		Assert.True(s.Printed("play gameinit"));
		Assert.Equal(0, GM.Stt.stagenum);
		Assert.Equal(0, GM.getScore());
		Assert.Equal(0, GM.getStarCount());
		Assert.Equal(GM.Stt.Info.firsttimelevel, GM.getClockValue(true));
	}

	[Fact]
	public void ThePauseButtonPausesAndBackToTitleLoadsTitle()
	{
		Session s = Steer.Stage(new Session(), 0);
		s.Step(200);
		// Clicking the button pauses at once and leaves it checked; one Up press after 30 frames
		// reaches backtotitle.
		Kit.Click(s, GM.UiBtnPause.transform.position);
		Assert.True(GM.isPause());
		Assert.True(GM.UiBtnPause.isChecked());
		s.Step(30);
		s.Press("UpArrow");
		s.Step(2);
		Assert.Equal("backtotitle", Kit.Focused());
		s.Press("Z");
		Assert.True(s.RunUntil(() => s.Printed("scene Title"), 200));
	}

	[Fact]
	public void EscWhileALostStageFadesToItsResultsGivesThePauseUpToTheResults()
	{
		Session s = new Session();
		// The script presses Z at frames 10, 100 and 160 and Escape at 1900, with no steering.
		// Escape lands while the lost stage moves to its results, so cancel sounds, but the pause,
		// its menu and the button all end inactive.
		s.LoadKeyScript("10 Z 1\n100 Z 1\n160 Z 1\n1900 Escape 1");
		s.Start().Step(2100);
		Assert.True(s.Printed("play cancel"));
		Assert.True(s.Printed("play result_failure"));
		Assert.False(GM.isPause());
		Assert.False(GM.PauseInstance.isActive());
		Assert.False(GM.UiBtnPause.isChecked());
	}
}
