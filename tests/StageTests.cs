using System.Collections.Generic;
using Player;
using UnityEngine;
using XX;
using Xunit;

// J4, J5: a stage of GameMain runs; stars, bombs and items are caught; the stage ends at morning
// or is cleared.
public class StageTests
{
	private const float floor = -2.4375f;

	[Fact]
	public void StageFiveReachesItsLastLevelAfterFiftyNineDrops()
	{
		Steer.Stage(new Session(), 5);
		for (int i = 0; i < 59; i++)
		{
			GM.Stt.Info.fineValue();
		}
		Assert.Equal(4f, GM.Stt.level);
	}

	[Fact]
	public void StageSevenLevelThirteenIsPlacedOnTheFLetter()
	{
		Steer.Stage(new Session(), 7);
		DropItem d = new DropItem(GM.OBJ.BOMB);
		Kit.Field<StageInfoAssist>(GM.Stt.Info, "SP").fnStarFall(GM.Stt, d, 13f);
		Assert.Equal(-396f, d._x);
	}

	[Fact]
	public void StageZeroLeftAloneDropsStarsOnTheGroundUntilMorning()
	{
		Session s = Steer.Stage(new Session(), 0);
		HashSet<string> seen = new HashSet<string>();
		bool above_floor = true;
		Assert.True(s.RunUntil(() =>
		{
			Watch(seen);
			foreach (DropObject d in Object.FindObjectsOfType<DropObject>())
			{
				above_floor &= !d.gameObject.activeInHierarchy || d.transform.position.y > floor - 0.05f;
			}
			return s.Printed("morning comes");
		}, 3000));
		Assert.True(above_floor);
		Assert.True(GM.DropCon.getLostCount(GM.OBJ.STAR) > 0);
		Assert.Equal(-2.0625f, GM.CS.transform.position.y, 3);
		Assert.False(GM.CS.checkFalling());
		s.Step();
		Watch(seen);
		Assert.Equal("play stagefailure", s.Lines[s.Lines.Count - 1]);
		Assert.Superset(new HashSet<string> { "stage_blackout", "stage_tutorial", "prepare_star", "efb_basic", "drop_star", "stage_whiteout" }, seen);
		Assert.Same(Kit.Field<Sprite>(GM.Gbg, "SpriteMorning"), Kit.Field<SpriteRenderer>(GM.Gbg, "SPR").sprite);
	}

	[Fact]
	public void ArrowsWalkToTheRightEdgeAndAJumpLands()
	{
		Session s = Steer.Stage(new Session(), 0);
		s.Step(30);
		s.Hold("RightArrow", 120);
		s.Step(120);
		Assert.Equal(6.875f, GM.CS.transform.position.x);
		Assert.Equal("run", GM.CS.GetComponent<PixelLiner.PxlCharaAnimator>().pose_title);
		s.Step(5);
		float y0 = GM.CS.transform.position.y;
		s.Hold("UpArrow", 40);
		s.Step(20);
		Assert.True(GM.CS.transform.position.y > y0 + 2f);
		Assert.True(GM.CS.checkFalling());
		Assert.True(s.RunUntil(() => !GM.CS.checkFalling(), 80));
		Assert.Equal(y0, GM.CS.transform.position.y, 3);
		Assert.Equal("play foot_fall", s.Lines.FindLast(l => l.StartsWith("play foot")));
	}

	[Fact]
	public void SteeredStageZeroCatchesStarsAndIsCleared()
	{
		Session s = Steer.Stage(new Session(), 0);
		HashSet<string> seen = new HashSet<string>();
		Assert.True(Steer.CatchUntil(s, () => Watch(seen) && GM.getStarCount() > 0, 1200));
		Assert.Equal(1, GM.getStarCount());
		Assert.True(GM.getScore() >= 300);
		Assert.NotEqual(CSPIC.ANM.NORMAL, Kit.Field<CSPIC.ANM>(GM.CsPic, "anm_id"));
		Assert.True(Steer.CatchUntil(s, () => Watch(seen) && s.Printed("stage clear"), 3000));
		Assert.True(GM.getStarCount() >= GM.Stt.Info.norma);
		Assert.True(s.RunUntil(() => Watch(seen) && GM.CS.GetComponent<PixelLiner.PxlCharaAnimator>().pose_title == "clear" && seen.Contains("clear_star2") && seen.Contains("hanabi"), 200));
		Assert.True(s.Printed("play stageclear"));
		Assert.Superset(new HashSet<string> { "score_digit", "get_star", "stage_whiteout", "hanabi", "clear_star" }, seen);
		UiCounterData cnt = GM.UiCntData;
		s.Step(60);
		Assert.Equal(GM.getScore(), cnt.CntScore.getScore());
		Assert.Equal(GM.getStarCount().ToString("000") + "/" + GM.Stt.Info.norma.ToString("000"),
			System.Text.RegularExpressions.Regex.Replace(cnt.CntStars.text, "C({\\w+}|\\d)", ""));
	}

	[Fact]
	public void AStarCaughtLowScores1000AndOneCaughtHigh800()
	{
		Session s = Steer.Stage(new Session(), 0);
		Assert.Equal(1000, CatchScore(s, false));
		Assert.Equal(800, CatchScore(s, true));
	}

	[Fact]
	public void OnStageTwoABombOnTheGroundSparesThePlayerAndOneThatReachesHimHurts()
	{
		Session s = Steer.Stage(new Session(), 2);
		HashSet<string> seen = new HashSet<string>();
		Assert.True(s.RunUntil(() =>
		{
			Watch(seen);
			Steer.Toward(s, -6f);
			return s.Printed("play dropbomb");
		}, 1500));
		Assert.Equal(100, Hp());
		Assert.Superset(new HashSet<string> { "mesh_bomb_explode", "bomb_explode_circle" }, seen);
		Assert.True(Steer.CatchUntil(s, () => Hp() < 100, 1500, GM.OBJ.BOMB));
		Assert.Equal(100 - GM.Stt.LV.bombDamage, Hp());
		Assert.True(s.Printed("play bomb"));
		Assert.Equal(CSPIC.ANM.DAMAGE, Kit.Field<CSPIC.ANM>(GM.CsPic, "anm_id"));
		s.Step();
		Assert.Equal(Hp(), Kit.Field<float>(GM.UiHpGage, "value"));
	}

	[Fact]
	public void BombsThatEmptyHpKnockThePlayerOutUntilHeWakesWith75()
	{
		Session s = Steer.Stage(new Session(), 7);
		Assert.True(Steer.CatchUntil(s, () => Kit.Field<ScPlayer.CSST>(GM.CS, "state") == ScPlayer.CSST.KO, 3000, GM.OBJ.BOMB, GM.OBJ.FASTBOMB));
		Assert.Equal(0, Hp());
		Assert.Equal(1, GM.Stt.kocount);
		s.Step(2);
		Assert.Equal("ko", GM.CS.GetComponent<PixelLiner.PxlCharaAnimator>().pose_title);
		Assert.Equal(40, Kit.Verts(Kit.Field<MeshDrawer>(GM.UiHpGage, "MdChr")));
		int f = s.Frame;
		Assert.True(s.RunUntil(() => !GM.CS.isKO(), 500));
		Assert.InRange(s.Frame - f, 395, 400);
		Assert.Equal(75, Hp());
		Assert.True(s.Printed("play kostart") && s.Printed("play koend"));
		Assert.False(GM.CS.canApplyDamage());
	}

	[Fact]
	public void ACureItemSetsHpTo100()
	{
		Session s = Steer.Stage(new Session(), 4);
		Assert.True(Steer.CatchUntil(s, () => Hp() < 100, 1500, GM.OBJ.BOMB));
		int before = Hp();
		Assert.True(Steer.CatchUntil(s, () =>
		{
			if (!Running("get_item_cure"))
			{
				before = Hp();
				return false;
			}
			return true;
		}, 2000, GM.OBJ._ITEM_BASE));
		Assert.True(before < 85);
		Assert.Equal(100, Hp());
	}

	[Fact]
	public void TheSpeedUpItemRunsFasterWithAfterImagesFor420Frames()
	{
		Session s = Steer.Stage(new Session(), 4);
		Assert.True(Steer.CatchUntil(s, () => Kit.Field<int>(GM.CS, "t_speedup") >= 0, 1500, GM.OBJ.ITEM_SPEEDUP));
		Assert.True(Running("get_item_spdup"));
		float x = GM.CS.transform.position.x;
		s.Hold(x > 0f ? "LeftArrow" : "RightArrow", 20);
		s.Step(20);
		Assert.Equal(GM.xspeed(10f), System.Math.Abs(GM.CS.GetComponent<Rigidbody2D>().velocity.x), 3);
		Assert.True(Kit.Field<Mesh>(GM.SpdUpImage, "MyMesh").triangles.Length > 6);
		Assert.True(s.RunUntil(() => Kit.Field<int>(GM.CS, "t_speedup") < 0, 420));
		Assert.Equal(-GM.yspeed(0.29f) * 60f, GM.CS.GetComponent<Rigidbody2D>().gravityScale, 3);
	}

	[Fact]
	public void TheShieldKeepsALandedStarThatIsCaughtFor100()
	{
		Session s = Steer.Stage(new Session(), 4);
		Assert.True(s.RunUntil(() =>
		{
			DropObject d = Steer.Nearest(GM.OBJ.ITEM_SHIELD) ?? Steer.Nearest(GM.OBJ.STAR);
			if (d != null)
			{
				Steer.Toward(s, d.transform.position.x);
			}
			return GM.isShieldActive();
		}, 3000));
		Assert.True(Running("get_item_shield_ground"));
		int lost = GM.DropCon.getLostCount(GM.OBJ.STAR);
		DropObject rest = null;
		Assert.True(s.RunUntil(() =>
		{
			DropObject star = Steer.Nearest(GM.OBJ.STAR);
			if (star != null)
			{
				Steer.Toward(s, star.transform.position.x > 0f ? star.transform.position.x - 2f : star.transform.position.x + 2f);
			}
			foreach (DropObject d in Object.FindObjectsOfType<DropObject>())
			{
				if (d.gameObject.activeInHierarchy && d.objtype == GM.OBJ.STAR && d.isDropped())
				{
					rest = d;
				}
			}
			return rest != null && rest.shielded > 20;
		}, 400));
		Assert.Equal(floor, rest.transform.position.y);
		Assert.Equal(lost, GM.DropCon.getLostCount(GM.OBJ.STAR));
		int score = 0;
		Assert.True(s.RunUntil(() =>
		{
			if (!rest.gameObject.activeInHierarchy)
			{
				return true;
			}
			score = GM.getScore();
			Steer.Toward(s, rest.transform.position.x);
			return false;
		}, 120));
		Assert.Equal(score + 100, GM.getScore());
	}

	[Fact]
	public void ALostStarShakesTheClockWhileItCatchesUpThenPutsItBack()
	{
		Session s = Steer.Stage(new Session(), 0);
		Clock clock = GM.UiClock;
		Assert.True(s.RunUntil(() => Kit.Field<float>(clock, "cushion") > 0f, 1500));
		Vector3 start = new Vector3(Kit.Field<float>(clock, "startx"), Kit.Field<float>(clock, "starty"), 0f);
		// Past the 22 frames of the quake, only the catch-up shake moves the clock.
		s.Step(24);
		float moved = 0f;
		for (int i = 0; i < 8; i++)
		{
			s.Step();
			Vector3 d = clock.transform.position - start;
			moved = System.Math.Max(moved, System.Math.Max(System.Math.Abs(d.x), System.Math.Abs(d.y)));
		}
		Assert.InRange(moved, 0.001f, 2f / IN.ppu);
		Assert.True(s.RunUntil(() => Kit.Field<float>(clock, "cushion") == 0f, 300));
		Assert.Equal(start.x, clock.transform.position.x, 4);
		Assert.Equal(start.y, clock.transform.position.y, 4);
	}

	[Fact]
	public void TwoHpChangesInARowLeaveTheGapFromTheFirstValueAsCushion()
	{
		Steer.Stage(new Session(), 0).Step(2);
		GM.UiHpGage.setHp(80);
		GM.UiHpGage.setHp(60);
		Assert.Equal(-40f, Kit.Field<float>(GM.UiHpGage, "cushion"), 3);
		GM.UiHpGage.setHp(70);
		GM.UiHpGage.setHp(80);
		Assert.Equal(20f, Kit.Field<float>(GM.UiHpGage, "cushion"), 3);
	}

	[Fact]
	public void TheDawnRedrawKeepsEachRowsColours()
	{
		Session s = Steer.Stage(new Session(), 0);
		C32[][] rows = Kit.Field<C32[][]>(GM.Gbg, "Acol");
		Color32[][] before = System.Array.ConvertAll(rows, r => System.Array.ConvertAll(r, c => c.C));
		Assert.True(s.RunUntil(() => Kit.Field<float>(GM.Gbg, "morning_level") > 0f, 3000));
		s.Step(60);
		for (int i = 0; i < rows.Length; i++)
		{
			Assert.Equal(before[i], System.Array.ConvertAll(rows[i], c => c.C));
		}
	}

	[Fact]
	public void TheWavyLinesOfThePanelHaveAnEvenThickness()
	{
		Session s = Steer.Stage(new Session(), 0);
		s.Step(10);
		foreach (string name in new[] { "MdHuyo1", "MdHuyo2" })
		{
			Vector3[] v = Kit.Field<Mesh>(Kit.Field<MeshDrawer>(Kit.Find<UiBg>(), name), "Ms").vertices;
			Assert.True(v.Length >= 8);
			for (int i = 0; i < v.Length; i += 2)
			{
				Assert.Equal(v[i].x, v[i + 1].x, 4);
				Assert.Equal(1.3f / IN.ppu, v[i].y - v[i + 1].y, 4);
			}
		}
	}

	// The score of a star that is still waiting to fall when caught: low, the player waits beside
	// it and walks into it near the ground; high, the player waits under it and jumps into it.
	private static int CatchScore(Session s, bool high)
	{
		DropObject star = null;
		Assert.True(s.RunUntil(() => (star = System.Array.Find(Object.FindObjectsOfType<DropObject>(), d => d.gameObject.activeInHierarchy
			&& d.objtype == GM.OBJ.STAR && Kit.Field<int>(d, "prepare") > 0)) != null, 600));
		DropItem di = star.getDropItem();
		int score = 0;
		bool jumped = false;
		Assert.True(s.RunUntil(() =>
		{
			if (!star.gameObject.activeInHierarchy || star.getDropItem() != di)
			{
				return true;
			}
			score = GM.getScore();
			float sy = star.transform.position.y;
			if (high)
			{
				Steer.Toward(s, star.transform.position.x);
				// At the top of the jump, 35 frames on, the star is to be 3.9 over the floor.
				if (!jumped && sy + star.getR2D().velocity.y * 35f / 60f < floor + 3.9f)
				{
					s.Hold("UpArrow", 40);
					jumped = true;
				}
			}
			else
			{
				Steer.Toward(s, star.transform.position.x + (sy > -1.8f ? 1.2f : 0f));
			}
			return false;
		}, 900));
		return GM.getScore() - score;
	}

	private static int Hp()
	{
		return Kit.Field<int>(GM.CS, "hp");
	}

	private static bool Running(string title)
	{
		return System.Array.IndexOf(Kit.Running(GM.EF), title) >= 0;
	}

	// Adds the titles of the effects running on the stage and on its background; true.
	private static bool Watch(HashSet<string> seen)
	{
		if (GM.EF != null)
		{
			foreach (Effect ef in new Effect[] { GM.EF, Kit.Field<EffectGbg>(GM.Gbg, "EFb"), Kit.Field<EffectGbg>(GM.Gbg, "EFt") })
			{
				seen.UnionWith(Kit.Running(ef));
			}
		}
		return true;
	}
}
