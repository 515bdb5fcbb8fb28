// Stand-in for Unity's PlayerPrefs: strings kept in Engine.PrefsPath as "key<TAB>value" lines.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					if (Engine.PrefsPath != null && File.Exists(Engine.PrefsPath))
					{
						foreach (string line in File.ReadAllLines(Engine.PrefsPath))
						{
							int tab = line.IndexOf('\t');
							prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return prefs;
			}
		}

		public static string GetString(string key)
		{
			string v;
			return Prefs.TryGetValue(key, out v) ? v : "";
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
		}

		/// <summary>
		/// Only this call writes the file; Unity also writes its preferences on quit, which this
		/// stub does not.
		/// </summary>
		public static void Save()
		{
			if (Engine.PrefsPath != null && prefs != null)
			{
				File.WriteAllLines(Engine.PrefsPath, prefs.Select(kv => kv.Key + "\t" + kv.Value));
			}
		}

		internal static void Forget()
		{
			prefs = null;
		}
	}
}
