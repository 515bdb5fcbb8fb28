using System.Reflection;
using Player;
using UnityEngine;

// Small helpers for the job tests: a private field of the game's objects, the live objects of a type.
public static class Kit
{
	public static T Field<T>(object o, string name)
	{
		for (System.Type t = o as System.Type ?? o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
			{
				return (T)f.GetValue(o is System.Type ? null : o);
			}
		}
		throw new System.MissingFieldException(name);
	}

	public static T Find<T>() where T : Object
	{
		T[] all = Object.FindObjectsOfType<T>();
		return all.Length > 0 ? all[0] : null;
	}

	// A session with PlayerPrefs already holding the given SC_SCORE string.
	public static Session WithScores(string scores)
	{
		string path = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllText(path, "SC_SCORE\t" + scores + "\n");
		return new Session(path);
	}
}
