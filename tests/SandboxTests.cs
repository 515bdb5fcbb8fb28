using Player;
using UnityEngine;
using XX;
using Xunit;

// J15: each sandbox scene, started by its script's name, runs 120 frames and its script does its work.
public class SandboxTests
{
	private static void Run(string scene)
	{
		Session s = new Session().Start(scene);
		s.Step(120);
		// All 120 frames ran, so the scene neither stopped nor skipped frames.
		Assert.Equal(120, s.Frame);
	}

	[Fact]
	public void SandAnnounceAddsOneSpineViewerOnceMtrxIsPrepared()
	{
		Run("SandAnnounce");
		SandAnnounce sand = Kit.Find<SandAnnounce>();
		SpineViewer viewer = Kit.Field<SpineViewer>(sand, "Ann");
		Assert.NotNull(viewer);
		// Exactly one viewer: the sandbox adds it only once.
		Assert.Single(Object.FindObjectsOfType<SpineViewer>());
		Assert.NotNull(Kit.Field<GameObject>(viewer, "GobScroll"));
	}

	[Fact]
	public void SandButtonViewerTitlesItsMeterInAScrollBox()
	{
		Run("SandButtonViewer");
		SandButtonViewer sand = Kit.Find<SandButtonViewer>();
		Assert.Equal("backtotitle", sand.GetComponent<aBtnMeter>().Skin.title);
		ScrollBox scr = Kit.Field<ScrollBox>(sand, "SCR");
		// The meter sits under the scroll box's Inner transform, so it scrolls with the box.
		Assert.Same(Kit.Field<Transform>(scr, "Inner"), sand.transform.parent);
	}

	[Fact]
	public void SandDrawTextureDrawsDotKiraThroughTheDtxCamera()
	{
		Run("SandDrawTexture");
		Assert.Same(MTRX.ADotKira[0].texture, Engine.LastDrawnTexture);
	}

	[Fact]
	public void SandRankStarRunsTheFailedTitleOnceTheGameAssetsLoad()
	{
		Run("SandRankStar");
		SandRankStar sand = Kit.Find<SandRankStar>();
		Assert.True(Kit.Field<int>(sand, "t") > 66);
		Assert.Same(MTR.ImgUiFailed.texture, Kit.Field<Material>(sand, "Mtr").GetTexture("_MainTex"));
		Assert.True(Kit.Verts(Kit.Field<MeshDrawer>(sand, "Md")) > 0);
	}

	[Fact]
	public void SandStripedCircleMeshHoldsVertices()
	{
		Run("SandStripedCircle");
		Assert.True(Kit.Verts(Kit.Field<MeshDrawer>(Kit.Find<SandStripedCircle>(), "Md0")) > 0);
	}

	[Fact]
	public void GuiTestDrawsItsTexture()
	{
		Run("GUITest");
		Assert.Same(Kit.Find<GUITest>().texture, Engine.LastDrawnTexture);
		Assert.NotNull(Engine.LastDrawnTexture);
	}

	[Fact]
	public void GuiCameraMovesTheCameraToHalfTheScreen()
	{
		Run("GUICamera");
		Camera cam = Kit.Find<GUICamera>().GetComponent<Camera>();
		// 560 and 270 are half of a 1120 by 540 screen.
		Assert.Equal(new Vector3(560f, 270f, -10f), cam.transform.position);
		// An orthographic size of 270 is half the 540-pixel height, so one world unit spans one
		// pixel.
		Assert.Equal(270f, cam.orthographicSize);
	}
}
