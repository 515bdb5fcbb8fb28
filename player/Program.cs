using System;
using System.IO;

namespace Player
{
	// The start: plays the engine's part for the game's scripts.
	//   dotnet run --project player -- [--keys FILE] [--frames N] [--prefs FILE] [--scene NAME]
	public static class Program
	{
		public static int Main(string[] args)
		{
			string keys = null, prefs = null, scene = "Title";
			int frames = 3600;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
				case "--keys": keys = args[i + 1]; break;
				case "--frames": frames = int.Parse(args[i + 1]); break;
				case "--prefs": prefs = args[i + 1]; break;
				case "--scene": scene = args[i + 1]; break;
				default:
					Console.Error.WriteLine("unknown option " + args[i]);
					return 2;
				}
			}
			Session s = new Session(prefs, Console.Out);
			if (keys != null)
			{
				s.LoadKeyScript(File.ReadAllText(keys));
			}
			s.Start(scene);
			s.Step(frames);
			Console.WriteLine(s.Quit ? "quit at frame " + s.Frame : "ran " + s.Frame + " frames");
			return 0;
		}
	}
}
