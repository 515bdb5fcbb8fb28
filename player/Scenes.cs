/*
 * Maps a scene name to a builder that makes that scene's objects in code; Session hands Build to
 * Engine.BuildScene, so Engine.LoadScene reaches it. Each builder begins with Stage, makes a main
 * camera, then adds the objects that carry the scene's scripts, with prefabs and serialized fields
 * filled in by hand. Sandbox covers scenes whose only script is one component named like the
 * scene.
 */
using System;
using UnityEngine;
using XX;
using static Player.SceneKit;

namespace Player
{
	// Builds each scene in code with what the scripts look up (gaps/SCENES.md).
	public static class Scenes
	{
		public static void Build(string name)
		{
			switch (name)
			{
			case "Title": Title(); break;
			case "GameMain": GameMainScene.Build(); break;
			case "Staffroll": Staffroll(); break;
			case "SandAnnounce": Sandbox<SandAnnounce>(name); break;
			case "SandButtonViewer": Sandbox<SandButtonViewer>(name); break;
			case "SandDrawTexture": SandDrawTexture(); break;
			case "SandRankStar": SandRankStar(); break;
			case "SandStripedCircle": Sandbox<SandStripedCircle>(name); break;
			case "GUITest": GUITest(); break;
			case "GUICamera": GUICameraScene(); break;
			// A name with no builder stops the load here instead of leaving an empty scene.
			default: throw new ArgumentException("unknown scene " + name, nameof(name));
			}
		}

		private static void Title()
		{
			// Stage comes first so its Awake runs before the scripts added after it.
			Stage();
			MainCamera();
			GameObject cr = Engine.Prefab("Copyright");
			cr.AddComponent<Effect>();
			cr.AddComponent<CopyRight>();
			// Set fills the field through reflection, so a private serialized field works too.
			Obj("TitleMain").AddComponent<TitleMain>().Set("PrefabCopyright", cr);
		}

		private static void Staffroll()
		{
			Stage();
			MainCamera();
			Obj("StaffRoll").AddComponent<StaffRoll>();
		}

		private static T Sandbox<T>(string name) where T : Component
		{
			Stage();
			MainCamera();
			return Obj(name).AddComponent<T>();
		}

		private static void SandDrawTexture()
		{
			Sandbox<SandDrawTexture>("SandDrawTexture");
			Obj("DTX").AddComponent<DTX>();
			// DTX draws through a second camera of its own beside the main one.
			Cam("DTXCamera").gameObject.AddComponent<DTXCamera>();
		}

		// SandRankStar waits for the game assets and loads none: its scene was made from
		// SandButtonViewer's (it keeps that script's fields), whose Start loads them.
		private static void SandRankStar()
		{
			Sandbox<SandRankStar>("SandRankStar");
			Obj("SandButtonViewer").AddComponent<SandButtonViewer>();
		}

		private static void GUITest()
		{
			Sandbox<GUITest>("GUITest").texture = Resources.Load<Texture2D>("Basic/stella_logo_l");
		}

		private static void GUICameraScene()
		{
			Stage();
			// This scene has no object of its own: the GUICamera script rides on the main camera.
			MainCamera().gameObject.AddComponent<GUICamera>();
		}
	}
}
