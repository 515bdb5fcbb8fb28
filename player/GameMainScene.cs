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
		private const float ground_h = 114f / ppu;

		public static void Build()
		{
			Stage();

			GameObject gob = Obj("GM");
			GM gm = gob.AddComponent<GM>();
			gm.PrefabPlayer = PlayerPrefab();
			gm.PrefabStar = Drop("Star", 18f, BlankSprite(40, 40));
			gm.PrefabBomb = Drop("Bomb", 16f, BlankSprite(40, 40)).Tag("Bomb");
			gm.PrefabStarL = Drop("StarL", 32f, null).Tag("StarL");
			gm.PrefabStarL.AddComponent<StarLargeDrawer>();
			gm.PrefabItemCure = Item("ItemCure", new Color32(155, 255, 181, 255), new Color32(255, 230, 140, 255));
			gm.PrefabItemSpeedup = Item("ItemSpeedup", new Color32(255, 160, 80, 255), new Color32(255, 240, 128, 255));
			gm.PrefabItemShield = Item("ItemShield", new Color32(128, 200, 255, 255), new Color32(192, 144, 255, 255));
			gm.PrefabEffect = Asset("Effect");
			gm.PrefabEffect.AddComponent<Effect>();
			gm.PrefabPause = Asset("Pause");
			gm.PrefabPause.AddComponent<MultiMeshRenderer>();
			gm.PrefabPause.AddComponent<PAUSE>();
			gm.PrefabGbg = Gbg();
			gm.PrefabUiBase = UiBase();
			gm.PrefabUiG = UiG();
			gm.PrefabUiGT = UiGT();

			// Ground: the rect's top (position.y + rect.height) and the collider's top are the floor.
			Transform ground = Obj("Ground", gob.transform).transform;
			GameObject quad = Obj("GroundQuad", ground, true).At(0f, floor_y - ground_h).Tag("Ground");
			quad.transform.localScale = new Vector3(GM.gamew_gu + 16f / ppu, 1f, 1f);
			((RectTransform)quad.transform).sizeDelta = new Vector2(1f, ground_h);
			BoxCollider2D box = quad.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1f, ground_h);
			box.offset = new Vector2(0f, ground_h / 2f);

			AfterImageDrawer spd = Obj("SpdUpImage", gob.transform).At(0f, 0f, 0.1f).AddComponent<AfterImageDrawer>();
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
			GameObject g = Asset("Tamaki").Tag("Player");
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			g.AddComponent<Rigidbody2D>();
			// The body reaches 24 px over the 48 px placeholder art, so that a star caught at the
			// top of a jump is over the high line (241 px), as the score lines of GM assume.
			BoxCollider2D box = g.AddComponent<BoxCollider2D>();
			box.size = new Vector2(32f / ppu, 72f / ppu);
			box.offset = new Vector2(0f, 12f / ppu);
			box.isTrigger = false;
			g.AddComponent<PxlCharaAnimator>();
			return g.AddComponent<ScPlayerTamaki>();
		}

		// A drop object: moved by its own velocity, caught through a trigger circle.
		private static GameObject Drop(string name, float radius_px, Sprite spr)
		{
			GameObject g = Asset(name);
			if (spr != null)
			{
				g.AddComponent<SpriteRenderer>().sprite = spr;
			}
			Rigidbody2D rb = g.AddComponent<Rigidbody2D>();
			rb.gravityScale = 0f;
			CircleCollider2D col = g.AddComponent<CircleCollider2D>();
			col.radius = radius_px / ppu;
			col.isTrigger = true;
			g.AddComponent<DropObject>();
			return g;
		}

		private static GameObject Item(string name, Color32 color, Color32 color2)
		{
			GameObject g = Drop(name, 24f, BlankSprite(48, 48));
			CircleRotateDrawer crd = g.AddComponent<CircleRotateDrawer>();
			crd.radius_pixel = 54f;
			crd.color = color;
			crd.color2 = color2;
			return g;
		}

		// The background: GBG draws into its own sprite, the effect layer and the repeating grid.
		private static GameObject Gbg()
		{
			GameObject g = Asset("Gbg");
			g.AddComponent<SpriteRenderer>();
			g.AddComponent<GBG>();
			GameObject ef = Asset("EffectGbg", g.transform).At(0f, 0f, -0.01f);
			ef.AddComponent<SpriteRenderer>();
			ef.AddComponent<EffectGbg>();
			Asset("GbgGrid", g.transform, true).At(0f, 0f, -0.02f).AddComponent<RawImage>();
			return g;
		}

		// The UI panel's backdrop: UiBg finds the frame and star sprites when it wakes.
		private static GameObject UiBase()
		{
			GameObject g = Asset("UiBase");
			GameObject bg = Asset("UiBg", g.transform);
			bg.AddComponent<MultiMeshRenderer>();
			bg.AddComponent<UiBg>();
			GameObject stars = Asset("UiBgStars", g.transform).At(0f, 0f, 0.5f);
			stars.AddComponent<SpriteRenderer>();
			stars.AddComponent<UiStarBg>();
			Asset("UiBgWaku", g.transform).At(0f, 0f, -0.1f).AddComponent<SpriteRenderer>().sprite = BlankSprite(220, 540);
			SpriteRenderer aula = Asset("UiBgWakuAula", g.transform).At(0f, 0f, -0.11f).AddComponent<SpriteRenderer>();
			aula.sprite = BlankSprite(220, 540);
			aula.material = Mat("Renvatia/SpriteTint");
			return g;
		}

		// The panel's controls, laid out for the UI on the left of the play area (x relative to its
		// centre; GM mirrors them for the right).
		private static GameObject UiG()
		{
			GameObject g = Asset("UiG");
			aBtn pause = Asset("PauseButton", g.transform).AtPx(-560f, -236f).AddComponent<aBtn>();
			pause.w = 100f;
			pause.h = 28f;
			GameObject cnt = Asset("CounterData", g.transform).AtPx(0f, -213f);
			cnt.AddComponent<MultiMeshRenderer>();
			cnt.AddComponent<UiCounterData>();
			Asset("ClockBase", g.transform).AtPx(-560f, -140f).AddComponent<Clock>();
			return g;
		}

		private static GameObject UiGT()
		{
			GameObject g = Asset("UiGT");
			GameObject gage = Asset("HpGage", g.transform).AtPx(0f, -40f);
			GameObject area = Asset("HpBarArea", gage.transform, true);
			((RectTransform)area.transform).sizeDelta = new Vector2(184f, 18f);
			area.AddComponent<MultiMeshRenderer>();
			return g;
		}

		// A Spine portrait, each with its own material (CSPIC changes it).
		private static CSPIC Portrait(string name, float x, float y, float z)
		{
			GameObject g = Obj(name).At(x, y, z);
			g.AddComponent<MeshRenderer>();
			CSPIC c = g.AddComponent<CSPIC>();
			c.Mtr = Mat("Spine/SkeletonFill");
			return c;
		}
	}
}
