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
				List<Object> found = Assets(file, systemTypeInstance);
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
			string dir = Path.Combine(Engine.ResourcesPath, path);
			List<string> files = Directory.Exists(dir) ? new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) : Files(path);
			files.Sort(string.CompareOrdinal);
			List<T> list = new List<T>();
			foreach (string file in files)
			{
				foreach (Object o in Assets(file, typeof(T)))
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

		// The files whose name without the last extension is the path's last part.
		private static List<string> Files(string path)
		{
			string full = Path.Combine(Engine.ResourcesPath, path);
			string dir = Path.GetDirectoryName(full);
			string stem = Path.GetFileName(full);
			List<string> list = new List<string>();
			if (Directory.Exists(dir))
			{
				list.AddRange(Directory.GetFiles(dir, stem + ".*"));
				list.RemoveAll(f => Path.GetFileNameWithoutExtension(f) != stem);
			}
			return list;
		}

		// The assets of one file that are of the type asked for; a sheet gives its sprites.
		private static List<Object> Assets(string file, Type type)
		{
			List<Object> list = new List<Object>();
			switch (Path.GetExtension(file))
			{
			case ".txt":
			case ".json":
			case ".bytes":
				if (type.IsAssignableFrom(typeof(TextAsset)))
				{
					list.Add(Cached(file, "text", () => new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file))));
				}
				break;
			case ".png":
				if (type.IsAssignableFrom(typeof(Texture2D)))
				{
					list.Add(Texture(file));
				}
				else if (type == typeof(Sprite))
				{
					list.AddRange(Sprites(file));
				}
				break;
			case ".wav":
				if (type.IsAssignableFrom(typeof(AudioClip)))
				{
					list.Add(Cached(file, "wav", () => Wav(file)));
				}
				break;
			case ".mixer":
				if (type.IsAssignableFrom(typeof(AudioMixer)))
				{
					list.Add(Cached(file, "mixer", () => Mixer(file)));
				}
				break;
			case ".mat":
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

		// The slices of <name>.slices ("ppu N" first if any, then "name x y w h"), or one sprite of
		// the whole texture.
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
				foreach (string line in File.ReadAllLines(slices))
				{
					string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (f[0] == "ppu")
					{
						ppu = Num(f[1]);
						continue;
					}
					Sprite s = Sprite.Create(tex, new Rect(Num(f[1]), Num(f[2]), Num(f[3]), Num(f[4])), new Vector2(0.5f, 0.5f), ppu);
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

		// The length: the data chunk's size over the fmt chunk's bytes a second.
		private static AudioClip Wav(string file)
		{
			byte[] d = File.ReadAllBytes(file);
			int byteRate = 0, dataSize = 0;
			for (int i = 12; i + 8 <= d.Length;)
			{
				string id = Encoding.ASCII.GetString(d, i, 4);
				int size = BitConverter.ToInt32(d, i + 4);
				if (id == "fmt ")
				{
					byteRate = BitConverter.ToInt32(d, i + 16);
				}
				else if (id == "data")
				{
					dataSize = size;
				}
				i += 8 + size + (size & 1);
			}
			return new AudioClip(Path.GetFileNameWithoutExtension(file), (float)dataSize / byteRate);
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
