using Player;
using XX;
using Xunit;

// J0: the stage object of the Title scene polls the keys and runs sound and music.
public class BootTests
{
	[Fact]
	public void AKeyIsPressedOnItsFirstFrameHeldAfterAndReleasedOnTheFrameItComesUp()
	{
		Session s = new Session().Start();
		s.Step(3);
		s.Hold("X", 3);
		s.Step();
		Assert.True(IN.isXPushDown());
		s.Step();
		Assert.True(IN.isXOn());
		Assert.False(IN.isXPushDown());
		s.Step(2);
		Assert.True(IN.isXUp());
		Assert.False(IN.isXOn());
		s.Step();
		Assert.False(IN.isXUp());
	}

	[Fact]
	public void SoundsAndTracksAreTheDataFilesOnes()
	{
		Session s = new Session().Start();
		s.Step(2);
		SND.play("dropbomb");
		SND.play("no_such_sound");
		Assert.Contains("play dropbomb", s.Lines);
		Assert.DoesNotContain("play no_such_sound", s.Lines);
		Assert.NotNull(BGM.load("sn_ending"));
		Assert.Null(BGM.load("no_such_track"));
		Assert.True(s.RunUntil(() => s.Printed("play sc_title"), 200));
		int beats = BGM.beatcount;
		s.Step(60);
		Assert.True(BGM.beatcount >= beats + 1);
	}
}
