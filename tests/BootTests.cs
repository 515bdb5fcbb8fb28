using PixelLiner;
using PixelLiner.PixelLinerLib;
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

	// The player character as GameMain loads it: its frames keep the file's speed and name, and a
	// plain layer after a mirrored one keeps its own winding.
	[Fact]
	public void ThePlayerCharacterFramesKeepTheirHeaderAndAPlainLayerAfterAMirroredOneFacesForward()
	{
		new Session();
		PxlCharacter Pc = PxlsLoader.loadCharacterASyncFromResources("_a", "_a.pxls", true, 64f);
		for (int i = 0; i < 100 && !PxlsLoader.isLoadCompletedAll(); i++)
		{
		}
		PxlPose Pose = Pc.getPoseByName("stand");
		PxlFrame Fl = Pose.getSequence((int)AIM.L).getFrame(0), Fr = Pose.getSequence((int)AIM.R).getFrame(1);
		Assert.Equal(30, Fl.crf60);
		Assert.Equal("1", Fr.name);
		PxlFrame F = new PxlFrame(Fr.pSq, new[] { Fl.getLayer(0), Fr.getLayer(0) });
		Assert.Equal(new[] { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7 }, F.getDrawnMesh().triangles);
	}

	// Two child readers cut from one file reader: one reads past the shared buffer, the other
	// still reads its own bytes.
	[Fact]
	public void ASiblingFileReaderReadsItsOwnBytesAfterTheOtherRefills()
	{
		byte[] bytes = new byte[2020];
		bytes[3] = 4;
		bytes[4] = 7;
		bytes[10] = 0x07;
		bytes[11] = 0xd0;
		System.Array.Fill(bytes, (byte)0xee, 12, 2000);
		string path = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllBytes(path, bytes);
		using ByteReaderFS R = new ByteReaderFS(path);
		ByteReader A = R.readExtractBytes(), B = R.readExtractBytes();
		for (int i = 0; i < 1100; i++)
		{
			B.readUByte();
		}
		Assert.Equal(7, A.readUByte());
		Assert.Equal(0, A.readUByte());
	}
}
