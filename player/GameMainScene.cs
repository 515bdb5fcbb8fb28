using PixelLiner;
using UnityEngine;
using UnityEngine.UI;
using XX;
using static Player.SceneKit;

namespace Player
{
	// "GameMain": the stage, GM with its prefabs and children, the cameras, the Canvas, the two
	// CSPIC portraits and the result viewer (gaps/SCENES.md 1.4, 2).
	internal static class GameMainScene
	{
		// The ground strip under the play area: from the bottom of the screen up to the floor line
		// that DropObject hard-codes.
		private const float floor_y = -2.4375f;
		private const float ground_h = 114f / GM.ppu;

		public static void Build()
		{
			Stage();

			GameObject gob = Obj("GM");
			GM gm = gob.AddComponent<GM>();
			gm.PrefabPlayer = PlayerPrefab();
			gm.PrefabStar = Drop("Star", 18f, true);
			gm.PrefabBomb = Drop("Bomb", 16f, true).Tag("Bomb");
			gm.PrefabStarL = Drop("StarL", 32f, false);
			gm.PrefabStarL.AddComponent<StarLargeDrawer>();
			gm.PrefabItemCure = Item("ItemCure", new Color32(155, 255, 181, 255), new Color32(255, 230, 140, 255));
			gm.PrefabItemSpeedup = Item("ItemSpeedup", new Color32(255, 160, 80, 255), new Color32(255, 240, 128, 255));
			gm.PrefabItemShield = Item("ItemShield", new Color32(128, 200, 255, 255), new Color32(192, 144, 255, 255));
			gm.PrefabEffect = Engine.Prefab("Effect");
			gm.PrefabEffect.AddComponent<Effect>();
			gm.PrefabPause = Engine.Prefab("Pause");
			gm.PrefabPause.AddComponent<MultiMeshRenderer>();
			gm.PrefabPause.AddComponent<PAUSE>();
			gm.PrefabGbg = Gbg();
			gm.PrefabUiBase = UiBase();
			gm.PrefabUiG = UiG();
			gm.PrefabUiGT = UiGT();

			// Ground: the rect's top (position.y + rect.height) and the collider's top are the floor.
			Transform ground = Obj("Ground", gob.transform).transform;
			GameObject quad = Obj("GroundQuad", ground, true).At(0f, floor_y - ground_h).Tag("Ground");
			((RectTransform)quad.transform).sizeDelta = new Vector2(1f, ground_h);
			BoxCollider2D box = quad.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1f, ground_h);
			box.offset = new Vector2(0f, ground_h / 2f);

			AfterImageDrawer spd = Obj("SpdUpImage", gob.transform).AddComponent<AfterImageDrawer>();
			spd.Set("Mtr", Mat("Renvatia/ShaderAdd"));
			spd.Set("ColorIn", new Color32(120, 220, 255, 170));
			spd.Set("ColorOut", new Color32(60, 90, 255, 0));

			MainCamera();
			Cam("CSPICCamera");
			Cam("UICamera");
			Obj("Canvas");

			Portrait("CSPIC", 0f, 1.5f, 0f);
			Portrait("ResultCSPIC", 4f, -0.5f, -2.3f);
			Obj("ResultViewer").At(0f, 0f, -2f).AddComponent<MultiMeshRenderer>();
		}

		// The player: ScPlayerTamaki on the character, with its mesh, body and collider.
		private static ScPlayer PlayerPrefab()
		{
			GameObject g = Engine.Prefab("Tamaki").Tag("Player");
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			g.AddComponent<Rigidbody2D>();
			// The body reaches 24 px over the 48 px placeholder art, so that a star caught at the
			// top of a jump is over the high line (241 px), as the score lines of GM assume.
			BoxCollider2D box = g.AddComponent<BoxCollider2D>();
			box.size = new Vector2(32f / GM.ppu, 72f / GM.ppu);
			box.offset = new Vector2(0f, 12f / GM.ppu);
			g.AddComponent<PxlCharaAnimator>();
			return g.AddComponent<ScPlayerTamaki>();
		}

		// A drop object: moved by its own velocity, caught through a trigger circle, faded through
		// its SpriteRenderer, or else its MultiMeshRenderer.
		private static GameObject Drop(string name, float radius_px, bool sprite)
		{
			GameObject g = Engine.Prefab(name);
			if (sprite)
			{
				g.AddComponent<SpriteRenderer>();
			}
			Rigidbody2D rb = g.AddComponent<Rigidbody2D>();
			rb.gravityScale = 0f;
			CircleCollider2D col = g.AddComponent<CircleCollider2D>();
			col.radius = radius_px / GM.ppu;
			col.isTrigger = true;
			g.AddComponent<DropObject>();
			return g;
		}

		private static GameObject Item(string name, Color32 color, Color32 color2)
		{
			GameObject g = Drop(name, 24f, true);
			CircleRotateDrawer crd = g.AddComponent<CircleRotateDrawer>();
			crd.color = color;
			crd.color2 = color2;
			return g;
		}

		// The background: GBG draws into its own sprite, the effect layer and the repeating grid.
		private static GameObject Gbg()
		{
			GameObject g = Engine.Prefab("Gbg");
			g.AddComponent<SpriteRenderer>();
			g.AddComponent<GBG>();
			GameObject ef = Obj("EffectGbg", g.transform);
			ef.AddComponent<SpriteRenderer>();
			ef.AddComponent<EffectGbg>();
			Obj("GbgGrid", g.transform, true).AddComponent<RawImage>();
			return g;
		}

		// The UI panel's backdrop: UiBg finds the frame and star sprites when it wakes.
		private static GameObject UiBase()
		{
			GameObject g = Engine.Prefab("UiBase");
			GameObject bg = Obj("UiBg", g.transform);
			bg.AddComponent<MultiMeshRenderer>();
			bg.AddComponent<UiBg>();
			GameObject stars = Obj("UiBgStars", g.transform);
			stars.AddComponent<SpriteRenderer>();
			stars.AddComponent<UiStarBg>();
			Obj("UiBgWaku", g.transform).AddComponent<SpriteRenderer>();
			Obj("UiBgWakuAula", g.transform).AddComponent<SpriteRenderer>().material = Mat("Renvatia/SpriteTint");
			return g;
		}

		// The panel's controls, laid out for the UI on the left of the play area (x relative to its
		// centre; GM mirrors them for the right).
		private static GameObject UiG()
		{
			GameObject g = Engine.Prefab("UiG");
			aBtn pause = Obj("PauseButton", g.transform).AtPx(-560f, -236f).AddComponent<aBtn>();
			pause.w = 100f;
			pause.h = 28f;
			GameObject cnt = Obj("CounterData", g.transform).AtPx(0f, -213f);
			cnt.AddComponent<MultiMeshRenderer>();
			cnt.AddComponent<UiCounterData>();
			Obj("ClockBase", g.transform).AtPx(-560f, -140f).AddComponent<Clock>();
			return g;
		}

		private static GameObject UiGT()
		{
			GameObject g = Engine.Prefab("UiGT");
			GameObject gage = Obj("HpGage", g.transform).AtPx(0f, -40f);
			GameObject area = Obj("HpBarArea", gage.transform, true);
			((RectTransform)area.transform).sizeDelta = new Vector2(184f, 18f);
			area.AddComponent<MultiMeshRenderer>();
			return g;
		}

		// A Spine portrait, each with its own material (CSPIC changes it).
		private static void Portrait(string name, float x, float y, float z)
		{
			Obj(name).At(x, y, z).AddComponent<CSPIC>().Mtr = Mat("Spine/SkeletonFill");
		}
	}
}
