// Stand-in engine loop: what Unity itself does around the scripts (scene building, messages,
// frames, input). Not a Unity API: the player (player/) and the tests drive it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		// Folder read by Resources (src/Resources).
		public static string ResourcesPath;
		// Builds the named scene's objects; set by the player.
		public static Action<string> BuildScene;
		// Every line the program prints: scene loads, Debug.Log, sounds and music started.
		public static Action<string> Output = Console.WriteLine;
		// PlayerPrefs file; null keeps them in memory.
		public static string PrefsPath;
		// Set by Application.Quit.
		public static bool QuitRequested;
		// Frames stepped since the first scene.
		public static int Frame;
		public static string ActiveScene;

		// Loads the first scene at once (later loads go through SceneManager.LoadScene).
		public static void LoadScene(string name) { throw new NotImplementedException(); }
		// One frame: Start, Update, physics, OnRenderObject, destroys, then a pending scene load.
		public static void Step() { throw new NotImplementedException(); }
		// Forgets every object, input state and cached PlayerPrefs (between tests).
		public static void Reset() { throw new NotImplementedException(); }
		// Makes an asset object (a prefab): never in a scene, no messages; Instantiate copies it.
		public static GameObject Prefab(string name) { throw new NotImplementedException(); }
		// Input fed by the player for the next Step.
		public static void SetKey(KeyCode key, bool held) { throw new NotImplementedException(); }
		public static void SetMouse(Vector3 position, bool button0, float wheel) { throw new NotImplementedException(); }
	}
}
