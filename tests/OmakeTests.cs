/*
 * Drives the title menu into the omake viewer through the Session and Kit helpers. It then reads
 * the viewer's private fields by name to check the portrait's Spine tracks, the Command and
 * Selector buttons, and the speed and scaler meters. Each test builds its own Session with Menu.
 * Viewer must run before any of the viewer's fields are read, because the portrait appears only
 * after Viewer's wait.
 */
using Player;
using Spine.Unity;
using UnityEngine;
using XX;
using Xunit;

// J11: the omake Spine viewer behind the title's "omake".
public class OmakeTests
{
	// The title menu after the splash, with the endless stage at 72000 (rank AA).
	private static Session Menu()
	{
		Session s = Kit.WithScores("0,0,0,0,0,0,0,0,72000,0").Start();
		Kit.Menu(s);
		return s;
	}

	/// <summary>
	/// Moves the focus one step down and chooses with Z. The wait of up to 60 frames ends only once
	/// the viewer exists and its CsPic field is filled, and 40 more frames pass before the viewer
	/// is returned.
	/// </summary>
	private static SpineViewer Viewer(Session s)
	{
		s.Press("DownArrow");
		s.Step(5);
		s.Press("Z");
		Assert.True(s.RunUntil(() => Kit.Find<SpineViewer>() != null && Kit.Field<CSPIC>(Kit.Find<SpineViewer>(), "CsPic") != null, 60));
		s.Step(40);
		return Kit.Find<SpineViewer>();
	}

	private static SkeletonAnimation Portrait(SpineViewer v)
	{
		// Read anew on each call, so after a new selection it gives whatever charaAnim holds at
		// that moment.
		return Kit.Field<SkeletonAnimation>(Kit.Field<CSPIC>(v, "CsPic"), "charaAnim");
	}

	private static void Click(Session s, BtnContainer<aBtn> c, string title)
	{
		Kit.Click(s, c.Get(title).transform.position);
	}

	[Fact]
	public void OmakeOpensTheViewerADamageButtonPlaysAndRepeatsItAndCloseReturnsToTheMenu()
	{
		Session s = Menu();
		SpineViewer v = Viewer(s);
		Assert.Equal("yokoyure", Portrait(v).state.GetCurrent(0).Animation.Name);
		// Nine presses, two frames apart, move the selector focus to the entry whose skeleton data
		// is CSPIC.ATxJson[14]; after Z, track 0 plays main, track 2 plays the damage animation,
		// and DAMAGE S is the checked selector button.
		for (int i = 0; i < 9; i++)
		{
			s.Press("DownArrow");
			s.Step(2);
		}
		s.Press("Z");
		s.Step(3);
		SkeletonAnimation sa = Portrait(v);
		Assert.Same(CSPIC.ATxJson[14], sa.skeletonDataAsset.skeletonJSON);
		Assert.Equal("main", sa.state.GetCurrent(0).Animation.Name);
		Assert.Equal("dmg_emo1", sa.state.GetCurrent(2).Animation.Name);
		Assert.True(Kit.Field<BtnContainer<aBtn>>(v, "Selector").Get("DAMAGE S").isChecked());
		// repeat is on: the one-second damage animation starts again; off, it stays at its end
		Spine.TrackEntry e = sa.state.GetCurrent(0);
		// At the stub's 60 frames a second, 70 frames are about 1.17 s, past the animation's
		// one-second end, so with repeat on the entry cannot be complete yet.
		s.Step(70);
		Assert.False(e.IsComplete);
		// Clicking repeat turns it off: after another 70 frames the same TrackEntry reports
		// completion and is still track 0's current entry, so nothing replaced it.
		Click(s, Kit.Field<BtnContainer<aBtn>>(v, "Command"), "repeat");
		s.Step(70);
		Assert.True(e.IsComplete);
		Assert.Same(e, sa.state.GetCurrent(0));

		// Close returns the title selector to its FRONT phase; reopening 60 frames later shows
		// yokoyure again, so the damage choice made here is not carried over.
		Click(s, Kit.Field<BtnContainer<aBtn>>(v, "Command"), "close");
		Assert.True(s.RunUntil(() => Kit.Find<SpineViewer>() == null, 10));
		Assert.Equal("FRONT", Kit.Field<object>(Kit.Find<TitleSelector>(), "phase").ToString());
		s.Step(60);
		v = Viewer(s);
		Assert.Equal("yokoyure", Portrait(v).state.GetCurrent(0).Animation.Name);
	}

	[Fact]
	public void PauseStopsThePortraitPlayResumesItSpeedScalesItAndXCloses()
	{
		Session s = Menu();
		SpineViewer v = Viewer(s);
		BtnContainer<aBtn> cmd = Kit.Field<BtnContainer<aBtn>>(v, "Command");
		Spine.TrackEntry e = Portrait(v).state.GetCurrent(0);
		// While paused, the track time stays fixed over 30 frames and pause is the checked button;
		// play moves the time again within 3 frames and unchecks pause.
		Click(s, cmd, "pause");
		float t0 = e.trackTime;
		s.Step(30);
		Assert.Equal(t0, e.trackTime);
		Assert.True(cmd.Get("pause").isChecked());
		Assert.False(cmd.Get("play").isChecked());
		Click(s, cmd, "play");
		s.Step(3);
		Assert.NotEqual(t0, e.trackTime);
		Assert.False(cmd.Get("pause").isChecked());

		// the right end of the SPEED meter is 16: four times the normal speed
		Assert.Equal(1f, Portrait(v).timeScale);
		Kit.Click(s, Kit.Field<aBtnMeter>(v, "BtnSpeed").transform.position, 50f);
		Assert.Equal(4f, Portrait(v).timeScale);

		// X alone closes the viewer and brings the title back to FRONT, as the close button does.
		s.Press("X");
		Assert.True(s.RunUntil(() => Kit.Find<SpineViewer>() == null, 10));
		Assert.Equal("FRONT", Kit.Field<object>(Kit.Find<TitleSelector>(), "phase").ToString());
	}

	[Fact]
	public void TheWheelZoomsTheViewAndADragPansIt()
	{
		Session s = Menu();
		SpineViewer v = Viewer(s);
		Transform pic = Kit.Field<CSPIC>(v, "CsPic").transform;
		// The scaler meter follows the zoom: a world scale of 1.3 goes with meter index 8.2.
		s.LoadKeyScript(s.Frame + " Wheel 3 1");
		s.Step(8);
		Assert.Equal(1.3f, pic.lossyScale.x, 3);
		Assert.Equal(8.2f, Kit.Field<aBtnMeter>(v, "BtnScaler").getCurrentIndex(), 3);
		Vector3 p0 = pic.position;
		int f = s.Frame;
		// Mouse0 is held at screen (400,270), then (450,300), then (500,330), four frames apart.
		// This drag of 100 px right and 60 px up moves the picture by 100/IN.ppu and 60/IN.ppu
		// world units, so screen y and world y grow the same way.
		s.LoadKeyScript($"{f} Mouse0 4 400 270\n{f + 4} Mouse0 4 450 300\n{f + 8} Mouse0 4 500 330");
		s.Step(14);
		Assert.Equal(p0.x + 100f / IN.ppu, pic.position.x, 3);
		Assert.Equal(p0.y + 60f / IN.ppu, pic.position.y, 3);
		// Wheeling down lowers the world scale from 1.3 to 1.1.
		s.LoadKeyScript(s.Frame + " Wheel 2 -1");
		s.Step(8);
		Assert.Equal(1.1f, pic.lossyScale.x, 3);
		// the game's own skeletons (CLEAR) are shown at 0.45 of the viewer's ones
		Click(s, Kit.Field<BtnContainer<aBtn>>(v, "Selector"), "CLEAR");
		// The zoom carries over to the new skeleton: 1.1 × 0.45 = 0.495.
		Assert.Equal(1.1f * 0.45f, pic.lossyScale.x, 3);
	}
}
