using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	// One run of the game on the stand-in engine: the scene builder, the input of a key script,
	// the frames, and the lines printed.
	public class Session
	{
		public readonly List<string> Lines = new List<string>();
		private readonly List<KeyEvent> events = new List<KeyEvent>();
		// The mouse stays where it was last clicked.
		private Vector3 lastMouse;

		private struct KeyEvent
		{
			public int frame;
			public string key;
			public int held;
			public float x, y, wheel;
		}

		public Session(string prefsPath = null, TextWriter echo = null)
		{
			ResetGameStatics();
			Engine.Reset();
			Engine.ResourcesPath = FindResources();
			Engine.PrefsPath = prefsPath;
			Engine.BuildScene = Scenes.Build;
			Engine.Output = line =>
			{
				Lines.Add(line);
				echo?.WriteLine(line);
			};
		}

		public int Frame => Engine.Frame;
		public bool Quit => Engine.QuitRequested;

		public Session Start(string scene = "Title")
		{
			Engine.LoadScene(scene);
			return this;
		}

		// A key script: a line an event, "frame key frames" (KeyCode names, or Mouse0 with
		// "frame Mouse0 frames x y" and "frame Wheel 1 delta"); '#' starts a comment.
		public void LoadKeyScript(string text)
		{
			foreach (string raw in text.Split('\n'))
			{
				string line = raw.Split('#')[0].Trim();
				if (line.Length == 0)
				{
					continue;
				}
				string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				KeyEvent e = new KeyEvent { frame = int.Parse(f[0]), key = f[1], held = f.Length > 2 ? int.Parse(f[2]) : 1 };
				if (f.Length > 4)
				{
					e.x = float.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture);
					e.y = float.Parse(f[4], System.Globalization.CultureInfo.InvariantCulture);
				}
				if (e.key == "Wheel" && f.Length > 3)
				{
					e.wheel = float.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture);
				}
				events.Add(e);
			}
		}

		// Holds a key from the next frame on.
		public Session Hold(string key, int frames = 1)
		{
			events.Add(new KeyEvent { frame = Engine.Frame, key = key, held = frames });
			return this;
		}

		public Session Press(string key)
		{
			return Hold(key, 1);
		}

		public void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !Engine.QuitRequested; i++)
			{
				FeedInput();
				Engine.Step();
			}
		}

		// Steps until cond holds; false if it did not within maxFrames.
		public bool RunUntil(Func<bool> cond, int maxFrames)
		{
			for (int i = 0; i < maxFrames && !Engine.QuitRequested; i++)
			{
				if (cond())
				{
					return true;
				}
				Step();
			}
			return cond();
		}

		public bool Printed(string text)
		{
			return Lines.Exists(l => l.Contains(text));
		}

		private void FeedInput()
		{
			int f = Engine.Frame;
			Vector3 mouse = lastMouse;
			bool button = false;
			float wheel = 0f;
			HashSet<string> held = new HashSet<string>();
			foreach (KeyEvent e in events)
			{
				if (f < e.frame || f >= e.frame + e.held)
				{
					continue;
				}
				if (e.key == "Mouse0")
				{
					button = true;
					mouse = new Vector3(e.x, e.y, 0f);
				}
				else if (e.key == "Wheel")
				{
					wheel = e.wheel;
				}
				else
				{
					held.Add(e.key);
				}
			}
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
			{
				Engine.SetKey(k, held.Contains(k.ToString()));
			}
			Engine.SetMouse(lastMouse = mouse, button, wheel);
		}

		private static string FindResources()
		{
			foreach (string start in new[] { AppContext.BaseDirectory, SourceFolder() })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "src", "Resources");
					if (Directory.Exists(p))
					{
						return p;
					}
				}
			}
			throw new DirectoryNotFoundException("src/Resources");
		}

		private static string SourceFolder([CallerFilePath] string file = "")
		{
			return Path.GetDirectoryName(file);
		}

		// The game keeps its state in statics, as a Unity game that runs once may: a new session
		// in the same process sets each of them back to its initial value.
		private static void ResetGameStatics()
		{
			foreach (Type t in typeof(SCX).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters)
				{
					continue;
				}
				foreach (FieldInfo fi in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!fi.IsLiteral && !fi.IsInitOnly)
					{
						fi.SetValue(null, fi.FieldType.IsValueType ? Activator.CreateInstance(fi.FieldType) : null);
					}
				}
				if (t.TypeInitializer != null)
				{
					// TypeInitializer.Invoke does not run a static constructor a second time; a call does.
					DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
					ILGenerator il = rerun.GetILGenerator();
					il.Emit(OpCodes.Call, t.TypeInitializer);
					il.Emit(OpCodes.Ret);
					rerun.Invoke(null, null);
				}
			}
		}
	}
}
