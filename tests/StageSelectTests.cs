using System.Linq;
using PixelLiner;
using Player;
using UnityEngine;
using XX;
using Xunit;

// J3: the stage selector behind the title's "start", and the way into a stage.
public class StageSelectTests
{
	// Skips the splash, chooses "start" and waits for the selector's buttons to slide in.
	private static BtnContainer<aBtnSc> OpenSelector(Session s)
	{
		Kit.Menu(s);
		s.Press("Z");
		Assert.True(s.RunUntil(() => Kit.Find<StageSelector>() != null, 10));
		s.Step(40);
		return Kit.Field<BtnContainer<aBtnSc>>(Kit.Find<StageSelector>(), "Btns");
	}

	private static Vector3[] DescVertices()
	{
		return Kit.Field<Mesh>(Kit.Field<MeshDrawer>(Kit.Find<StageSelector>(), "MdDesc"), "Ms").vertices;
	}

	// The vertices of str drawn as the selector draws its hover line.
	private static Vector3[] LineVertices(string str)
	{
		MeshDrawer Md = new GameObject("line").AddComponent<MultiMeshRenderer>().Make(BLEND.NORMAL, MTRX.getChrs("ChrM").texture);
		MTRX.getChrs("ChrM").DrawScaleStringTo(Md, str, 0f, -200f, 2f, 2f, ALIGN.CENTER, ALIGNY.BOTTOM, true, 0f, 0f, null);
		Md.updateForMeshRenderer(false);
		return Kit.Field<Mesh>(Md, "Ms").vertices;
	}

	[Fact]
	public void StartShowsNineStageButtonsAndEndlessIsLockedUntilStages0To7AreCleared()
	{
		Session s = new Session().Start();
		BtnContainer<aBtnSc> Btns = OpenSelector(s);
		Assert.Equal(9, Btns.Length);
		Assert.Equal(new[] { "1st Stage", "2nd Stage", "3rd Stage", "4th Stage", "5th Stage", "6th Stage", "7th Stage", "8th Stage", "Endless" },
			Enumerable.Range(0, 9).Select(i => Btns.Get(i).Skin.title).ToArray());
		Assert.Equal(Enumerable.Range(0, 8).Select(i => false).Append(true), Enumerable.Range(0, 9).Select(i => Btns.Get(i).Skin.isLocked()));
		// down to "5th Stage", right to "6th Stage" and on to the endless button below the gap
		Kit.Keys(s, "DownArrow", "RightArrow", "RightArrow");
		Assert.Equal(LineVertices("C{ffE6C9BE}\\CLEAR STAGES 1-8 TO OPEN\\"), DescVertices());
		Kit.Keys(s, "Z");
		s.Step(30);
		Assert.DoesNotContain("play enter", s.Lines);
		Assert.Equal(-1, Kit.Find<TitleSelector>().clicked_stage);

		s = Kit.WithScores("0,0,0,0,0,0,0,0,0,255").Start();
		Btns = OpenSelector(s);
		Assert.False(Btns.Get(8).Skin.isLocked());
		Kit.Keys(s, "DownArrow", "RightArrow", "RightArrow", "Z");
		Assert.Equal(8, Kit.Find<TitleSelector>().clicked_stage);
	}

	[Fact]
	public void TheHoverLineShowsTheHighScoreAndWhetherTheStageIsCleared()
	{
		Session s = Kit.WithScores("1234,560,0,0,0,0,0,0,0,1").Start();
		OpenSelector(s);
		Assert.Equal(LineVertices("1st Stage -- C0High Score : C2 1234 (CLEARED!)"), DescVertices());
		Kit.Keys(s, "RightArrow");
		Assert.Equal(LineVertices("2nd Stage -- C0High Score : C2 560"), DescVertices());
	}

	[Fact]
	public void XClosesTheSelectorAndTheMenuComesBack()
	{
		Session s = new Session().Start();
		OpenSelector(s);
		Kit.Keys(s, "X");
		Assert.True(s.RunUntil(() => Kit.Find<StageSelector>() == null, 40));
		s.Step(40);
		aBtn Start = Kit.Field<BtnContainer<aBtn>>(Kit.Find<TitleSelector>(), "Btns").Get("start");
		Assert.True(Kit.Field<bool>(Start, "binded"));
		Assert.True(Start.Skin.isHovered());
		Assert.Equal(-1, Kit.Find<TitleSelector>().clicked_stage);
	}

	[Fact]
	public void PickingStage0PlaysGameinitAndLoadsGameMainOnceTheGameAssetsAreReady()
	{
		Session s = new Session().Start();
		OpenSelector(s);
		Kit.Keys(s, "Z");
		Assert.Contains("play gameinit", s.Lines);
		Assert.True(s.RunUntil(() => s.Printed("scene GameMain"), 200));
		Assert.True(MTR.preparedG);
		Assert.Equal(0, GM.start_stage);
	}

	[Fact]
	public void GameMainStillLoadsWhenTheGameAssetsAreReadyLongAfterTheFade()
	{
		Session s = new Session().Start();
		OpenSelector(s);
		Kit.Keys(s, "Z");
		Sprite[] Tuto = MTR.AStageInitTuto;
		MTR.AStageInitTuto = null;
		s.Step(150);
		Assert.False(s.Printed("scene GameMain"));
		MTR.AStageInitTuto = Tuto;
		Assert.True(s.RunUntil(() => s.Printed("scene GameMain"), 10));
	}

	[Fact]
	public void AHiddenStageButtonHidesItsRankStarToo()
	{
		Session s = Kit.WithScores("1234,560,0,0,0,0,0,0,0,1").Start();
		ButtonSkin Sk = OpenSelector(s).Get(1).Skin;
		MeshRenderer Rank = Kit.Field<MultiMeshRenderer>(Sk, "MMRD").GetMeshRenderer(Kit.Field<MeshDrawer>(Sk, "MdRank"));
		Assert.True(Rank.enabled);
		Kit.Keys(s, "Z");
		Assert.True(s.RunUntil(() => !Sk.isEnable(), 100));
		Assert.False(Rank.enabled);
	}

	[Fact]
	public void ThePlayerCharacterReadsCompletelyWithEveryPoseFacingBothWays()
	{
		new Session();
		PxlCharacter Pc = PxlsLoader.loadCharacterASyncFromResources("_a", "_a.pxls", true, 64f);
		for (int i = 0; i < 100 && !PxlsLoader.isLoadCompletedAll(); i++)
		{
		}
		Assert.True(Pc.isLoadCompleted(), Pc.error_str);
		foreach (string title in new[] { "stand", "run", "jump", "fall", "clear", "damage", "damage_back", "damage_ko", "damage_ko_back", "ko", "kodown" })
		{
			PxlPose Pose = Pc.getPoseByName(title);
			Assert.True(Pose != null, title);
			Assert.True(Pose.isValidAim((int)AIM.R) && Pose.getSequence((int)AIM.R).countFrames() > 0, title);
			Assert.True(Pose.isFlipped((int)AIM.L), title);
		}
	}
}
