// Stand-in for Unity's Resources: assets read from the files under Engine.ResourcesPath (src/Resources).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.Audio;

namespace UnityEngine
{
	// "A/b" is the file A/b.<ext>: TextAsset (.txt .json .bytes), Texture2D and Sprite (.png, sliced by a
	// b.slices file beside it), AudioClip (.wav), AudioMixer (.mixer), Material (.mat).
	public static class Resources
	{
		private static readonly Dictionary<string, object> cache = new Dictionary<string, object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		// The same object each time for the same file and kind; null when there is none.
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string file in Files(path))
			{
				List<Object> found = Assets(file, systemTypeInstance, true);
				if (found.Count > 0)
				{
					return found[0];
				}
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		// A folder: every matching asset below it, sorted by path; a sheet: its sprites in order.
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string dir = Full(path);
			List<string> files;
			if (dir != null && Directory.Exists(dir))
			{
				files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
				files.RemoveAll(f => Kind(f) == null);
				files.Sort((a, b) => string.CompareOrdinal(a.Replace('\\', '/'), b.Replace('\\', '/')));
			}
			else
			{
				files = Files(path);
			}
			foreach (string file in files)
			{
				foreach (Object o in Assets(file, typeof(T), false))
				{
					list.Add((T)o);
				}
			}
			return list.ToArray();
		}

		internal static void Forget()
		{
			cache.Clear();
		}

		private static string Full(string path)
		{
			if (Engine.ResourcesPath == null)
			{
				return null;
			}
			path = path.Replace('\\', '/').Trim('/');
			return path.Length == 0 ? Engine.ResourcesPath : Path.Combine(Engine.ResourcesPath, path);
		}

		// The asset files whose name without the last extension is the path's last part.
		private static List<string> Files(string path)
		{
			List<string> list = new List<string>();
			string full = Full(path);
			if (full == null)
			{
				return list;
			}
			string dir = Path.GetDirectoryName(full);
			string stem = Path.GetFileName(full);
			if (!Directory.Exists(dir))
			{
				return list;
			}
			string[] all = Directory.GetFiles(dir);
			Array.Sort(all, string.CompareOrdinal);
			foreach (string f in all)
			{
				if (Kind(f) != null && Path.GetFileNameWithoutExtension(f) == stem)
				{
					list.Add(f);
				}
			}
			if (list.Count == 0)
			{
				foreach (string f in all)
				{
					if (Kind(f) != null && string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase))
					{
						list.Add(f);
					}
				}
			}
			return list;
		}

		private static string Kind(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
			case ".txt":
			case ".json":
			case ".bytes":
				return "text";
			case ".png":
				return "png";
			case ".wav":
				return "wav";
			case ".mixer":
				return "mixer";
			case ".mat":
				return "mat";
			default:
				return null;
			}
		}

		// The assets of one file that are of the type asked for (first: the main one only).
		private static List<Object> Assets(string file, Type type, bool first)
		{
			List<Object> list = new List<Object>();
			switch (Kind(file))
			{
			case "text":
				if (type.IsAssignableFrom(typeof(TextAsset)))
				{
					list.Add(Cached(file, "text", () => new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file))));
				}
				break;
			case "png":
				if (type.IsAssignableFrom(typeof(Texture2D)))
				{
					list.Add(Texture(file));
					if (first)
					{
						break;
					}
				}
				if (type.IsAssignableFrom(typeof(Sprite)))
				{
					Sprite[] sprites = Sprites(file);
					if (first && sprites.Length > 0)
					{
						list.Add(sprites[0]);
					}
					else if (!first)
					{
						list.AddRange(sprites);
					}
				}
				break;
			case "wav":
				if (type.IsAssignableFrom(typeof(AudioClip)))
				{
					list.Add(Cached(file, "wav", () => Wav(file)));
				}
				break;
			case "mixer":
				if (type.IsAssignableFrom(typeof(AudioMixer)))
				{
					list.Add(Cached(file, "mixer", () => Mixer(file)));
				}
				break;
			case "mat":
				if (type.IsAssignableFrom(typeof(Material)))
				{
					list.Add(Cached(file, "mat", () => Mat(file)));
				}
				break;
			}
			return list;
		}

		private static T Cached<T>(string file, string kind, Func<T> make) where T : class
		{
			string key = kind + "|" + file;
			object o;
			if (!cache.TryGetValue(key, out o))
			{
				o = make();
				cache[key] = o;
			}
			return (T)o;
		}

		private static Texture2D Texture(string file)
		{
			return Cached(file, "png", () =>
			{
				int w, h;
				Texture2D.PngSize(File.ReadAllBytes(file), out w, out h);
				Texture2D t = new Texture2D(w, h);
				t.name = Path.GetFileNameWithoutExtension(file);
				return t;
			});
		}

		// The slices of <name>.slices ("ppu N" first if any, then "name x y w h [px py]"), or one
		// sprite of the whole texture.
		private static Sprite[] Sprites(string file)
		{
			return Cached(file, "sprites", () =>
			{
				Texture2D tex = Texture(file);
				string slices = Path.ChangeExtension(file, ".slices");
				List<Sprite> list = new List<Sprite>();
				if (!File.Exists(slices))
				{
					Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 64f);
					s.name = tex.name;
					list.Add(s);
					return list.ToArray();
				}
				float ppu = 64f;
				foreach (string raw in File.ReadAllLines(slices))
				{
					string[] f = raw.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (f.Length == 0)
					{
						continue;
					}
					if (f[0] == "ppu" && f.Length > 1)
					{
						ppu = Num(f[1]);
						continue;
					}
					if (f.Length < 5)
					{
						continue;
					}
					Vector2 pivot = f.Length >= 7 ? new Vector2(Num(f[5]), Num(f[6])) : new Vector2(0.5f, 0.5f);
					Sprite s = Sprite.Create(tex, new Rect(Num(f[1]), Num(f[2]), Num(f[3]), Num(f[4])), pivot, ppu);
					s.name = f[0];
					list.Add(s);
				}
				return list.ToArray();
			});
		}

		private static float Num(string s)
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		// Samples and frequency from the fmt and data chunks.
		private static AudioClip Wav(string file)
		{
			byte[] d = File.ReadAllBytes(file);
			int channels = 1, frequency = 0, block = 1, dataSize = 0;
			for (int i = 12; i + 8 <= d.Length;)
			{
				string id = Encoding.ASCII.GetString(d, i, 4);
				int size = BitConverter.ToInt32(d, i + 4);
				if (id == "fmt " && i + 24 <= d.Length)
				{
					channels = BitConverter.ToInt16(d, i + 10);
					frequency = BitConverter.ToInt32(d, i + 12);
					block = Math.Max(1, (int)BitConverter.ToInt16(d, i + 20));
				}
				else if (id == "data")
				{
					dataSize = Math.Min(size, d.Length - i - 8);
				}
				i += 8 + size + (size & 1);
			}
			return new AudioClip(Path.GetFileNameWithoutExtension(file), dataSize / block, frequency, channels);
		}

		// A group name a line.
		private static AudioMixer Mixer(string file)
		{
			AudioMixer m = new AudioMixer();
			m.name = Path.GetFileNameWithoutExtension(file);
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length > 0)
				{
					AudioMixerGroup g = new AudioMixerGroup();
					g.name = line;
					m.groups.Add(g);
				}
			}
			return m;
		}

		// "shader: NAME".
		private static Material Mat(string file)
		{
			string shader = "";
			foreach (string raw in File.ReadAllLines(file))
			{
				int colon = raw.IndexOf(':');
				if (colon > 0 && raw.Substring(0, colon).Trim() == "shader")
				{
					shader = raw.Substring(colon + 1).Trim();
				}
			}
			Material m = new Material(Shader.Find(shader));
			m.name = Path.GetFileNameWithoutExtension(file);
			return m;
		}
	}
}
