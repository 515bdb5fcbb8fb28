using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using XX;
using Xunit;

// Small helpers for the job tests: the game's private fields, its live objects, keys and clicks.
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

	// Skips the copyright splash with Z and waits for the title menu to slide in.
	public static BtnContainer<aBtn> Menu(Session s)
	{
		Assert.True(s.RunUntil(() => Find<CopyRight>() != null, 30));
		s.Press("Z");
		s.Step(80);
		return Field<BtnContainer<aBtn>>(Find<TitleSelector>(), "Btns");
	}

	// Presses each key in turn, four frames apart.
	public static void Keys(Session s, params string[] keys)
	{
		foreach (string k in keys)
		{
			s.Press(k);
			s.Step(4);
		}
	}

	// A press of the mouse button at a world position (px screen pixels to its right), seen
	// through the main camera.
	public static void Click(Session s, Vector3 p, float px = 0f)
	{
		Camera cam = Camera.main;
		Vector3 w0 = cam.ScreenToWorldPoint(Vector3.zero), w1 = cam.ScreenToWorldPoint(new Vector3(1f, 1f, 0f));
		float x = (p.x - w0.x) / (w1.x - w0.x) + px, y = (p.y - w0.y) / (w1.y - w0.y);
		s.LoadKeyScript(System.FormattableString.Invariant($"{s.Frame} Mouse0 2 {x} {y}"));
		s.Step(4);
	}

	// The title of the button with the keyboard focus.
	public static string Focused()
	{
		aBtn B = Field<aBtn>(typeof(aBtn), "Focused");
		return B != null ? B.title : null;
	}

	// The vertices a MeshDrawer has pushed into its mesh.
	public static int Verts(MeshDrawer Md)
	{
		Mesh Ms = Field<Mesh>(Md, "Ms");
		return Ms == null ? 0 : Ms.vertices.Length;
	}

	// The titles of the items an effect runs.
	public static string[] Running(Effect Ef)
	{
		return Field<System.Collections.Generic.List<EffectItem>>(Ef, "AItem").Select(I => I.title).ToArray();
	}
}
