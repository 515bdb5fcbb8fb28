// Stand-in engine loop: what Unity itself does around the scripts (scene building, messages,
// frames, input). Not a Unity API: the player (player/) and the tests drive it.
using System;
using System.Collections.Generic;
using System.Reflection;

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
		// The texture of the last Graphics.DrawTexture call (nothing is drawn).
		public static Texture LastDrawnTexture;

		// Every GameObject and component, in creation order (assets too; Live tells the scene ones).
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		private static bool building;
		private static List<Component> built;
		internal static string pendingScene;

		private static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		private static bool mouseNext;
		internal static bool mouseNow;
		internal static bool mouseBefore;
		private static Vector3 mousePositionNext;
		internal static Vector3 mousePosition;
		private static float wheelNext;
		internal static float wheel;

		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Loads the first scene at once (later loads go through SceneManager.LoadScene).
		public static void LoadScene(string name)
		{
			DoLoad(name);
		}

		// One frame: Start, physics, Update, OnRenderObject, audio, destroys, then a pending scene load.
		public static void Step()
		{
			Frame++;
			keysBefore = keysNow;
			keysNow = new HashSet<KeyCode>(keysNext);
			mouseBefore = mouseNow;
			mouseNow = mouseNext;
			mousePosition = mousePositionNext;
			wheel = wheelNext;
			wheelNext = 0f;
			for (int i = 0; i < components.Count; i++)
			{
				Component c = components[i];
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !c.started && c.awoken && mb.enabled_ && Live(c))
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			Physics2D.Simulate(Time.deltaTime);
			Component[] now = components.ToArray();
			foreach (Component c in now)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && c.started && mb.enabled_ && Live(c))
				{
					Send(c, "Update");
				}
			}
			Render();
			foreach (Component c in components.ToArray())
			{
				AudioSource a = c as AudioSource;
				if (a != null && a.enabled_ && Live(a))
				{
					a.Advance(Time.deltaTime);
				}
			}
			ProcessDestroys();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				DoLoad(name);
			}
		}

		// Forgets every object, input state and cached PlayerPrefs (between tests).
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
			}
			foreach (Component c in components)
			{
				c.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			destroyQueue.Clear();
			building = false;
			built = null;
			pendingScene = null;
			keysNext = new HashSet<KeyCode>();
			keysNow = new HashSet<KeyCode>();
			keysBefore = new HashSet<KeyCode>();
			mouseNext = mouseNow = mouseBefore = false;
			mousePositionNext = mousePosition = Vector3.zero;
			wheelNext = wheel = 0f;
			PlayerPrefs.Forget();
			Resources.Forget();
			Shader.Forget();
			Random.Forget();
			Camera.current = null;
			Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
			QuitRequested = false;
			Frame = 0;
			LastDrawnTexture = null;
		}

		// Makes an asset object (a prefab): never in a scene, no messages; Instantiate copies it.
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.prefabRoot = true;
			return g;
		}

		// Input fed by the player for the next Step.
		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
			{
				keysNext.Add(key);
			}
			else
			{
				keysNext.Remove(key);
			}
		}

		public static void SetMouse(Vector3 position, bool button0, float wheel)
		{
			mousePositionNext = position;
			mouseNext = button0;
			wheelNext = wheel;
		}

		// A scene load: the scene's objects go (those kept by DontDestroyOnLoad aside), the player
		// builds the new one, then its components get Awake and OnEnable in creation order.
		private static void DoLoad(string name)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.destroyed && g.transform.parent_ == null && !g.prefabRoot && !g.dontDestroy)
				{
					DestroyNow(g);
				}
			}
			ProcessDestroys();
			Output("scene " + name);
			building = true;
			built = new List<Component>();
			try
			{
				BuildScene?.Invoke(name);
			}
			finally
			{
				building = false;
			}
			List<Component> list = built;
			built = null;
			Wake(list);
			ProcessDestroys();
		}

		private static void Render()
		{
			List<Camera> cams = new List<Camera>();
			List<Component> scripts = new List<Component>();
			foreach (Component c in components)
			{
				Camera cam = c as Camera;
				if (cam != null)
				{
					if (cam.enabled_ && Live(cam))
					{
						cams.Add(cam);
					}
				}
				else if (c is MonoBehaviour && FindMessage(c.GetType(), "OnRenderObject") != null)
				{
					scripts.Add(c);
				}
			}
			foreach (Camera cam in cams)
			{
				Camera.current = cam;
				foreach (Component c in scripts)
				{
					if (c.awoken && ((MonoBehaviour)c).enabled_ && Live(c))
					{
						Send(c, "OnRenderObject");
					}
				}
			}
			Camera.current = null;
		}

		internal static bool Live(GameObject g)
		{
			return !g.destroyed && g.activeInHierarchy && !g.IsAsset;
		}

		internal static bool Live(Component c)
		{
			return !c.destroyed && Live(c.gameObject_);
		}

		// Components that come alive: Awake for all (deferred to the end of a scene build), then OnEnable.
		internal static void Wake(List<Component> list)
		{
			foreach (Component c in list)
			{
				if (c.awoken)
				{
					continue;
				}
				if (building)
				{
					built.Add(c);
				}
				else if (Live(c))
				{
					c.awoken = true;
					Send(c, "Awake");
				}
			}
			foreach (Component c in list)
			{
				SendEnable(c);
			}
		}

		internal static void SendEnable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.enableSent || !c.awoken || !b.enabled_ || !Live(c))
			{
				return;
			}
			c.enableSent = true;
			Send(c, "OnEnable");
		}

		internal static void SendDisable(Component c)
		{
			if (!c.enableSent)
			{
				return;
			}
			c.enableSent = false;
			Send(c, "OnDisable");
			c.EngineDisabled();
		}

		private static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject_);
			foreach (Transform child in t.children)
			{
				Collect(child, into);
			}
		}

		// Runs a change of activity or parent, then sends OnDisable, Awake and OnEnable to the
		// components whose object stopped or started being alive.
		internal static void ChangeHierarchy(GameObject g, Action change)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(g.transform, tree);
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++)
			{
				before[i] = Live(tree[i]);
			}
			change();
			List<Component> started = new List<Component>();
			for (int i = 0; i < tree.Count; i++)
			{
				bool after = Live(tree[i]);
				if (before[i] && !after)
				{
					foreach (Component c in tree[i].comps.ToArray())
					{
						SendDisable(c);
					}
				}
				else if (!before[i] && after)
				{
					started.AddRange(tree[i].comps);
				}
			}
			Wake(started);
		}

		internal static void QueueDestroy(Object o)
		{
			if ((object)o != null)
			{
				destroyQueue.Add(o);
			}
		}

		internal static void ProcessDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
				{
					DestroyNow(o);
				}
			}
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		// OnDisable then OnDestroy; a GameObject takes its children and components with it.
		private static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			GameObject g = o as GameObject;
			Component comp = o as Component;
			if ((object)g != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(g.transform, tree);
				foreach (GameObject x in tree)
				{
					foreach (Component c in x.comps.ToArray())
					{
						SendDisable(c);
					}
				}
				foreach (GameObject x in tree)
				{
					foreach (Component c in x.comps.ToArray())
					{
						if (c.awoken && !c.destroyed)
						{
							Send(c, "OnDestroy");
						}
					}
				}
				Transform p = g.transform.parent_;
				if ((object)p != null)
				{
					p.children.Remove(g.transform);
				}
				foreach (GameObject x in tree)
				{
					x.destroyed = true;
					foreach (Component c in x.comps)
					{
						c.destroyed = true;
					}
				}
			}
			else if ((object)comp != null)
			{
				SendDisable(comp);
				if (comp.awoken)
				{
					Send(comp, "OnDestroy");
				}
				comp.destroyed = true;
				comp.gameObject_.comps.Remove(comp);
			}
			else
			{
				o.destroyed = true;
			}
		}

		// Instantiate: a copy of the hierarchy; fields that point into the original point into the copy.
		internal static GameObject CloneTree(GameObject src, Vector3 position, Quaternion rotation, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> from = new List<Component>();
			List<Component> to = new List<Component>();
			GameObject root = CopyObject(src, null, map, from, to);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			for (int i = 0; i < from.Count; i++)
			{
				CopyFields(from[i], to[i], map);
			}
			Wake(to);
			return root;
		}

		private static GameObject CopyObject(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> from, List<Component> to)
		{
			GameObject d = new GameObject(s.name, s.transform.GetType());
			d.layer = s.layer;
			d.tag = s.tag;
			d.isStatic = s.isStatic;
			d.activeSelf_ = s.activeSelf_;
			d.transform.CopyFrom(s.transform);
			if ((object)parent != null)
			{
				d.transform.parent_ = parent;
				parent.children.Add(d.transform);
			}
			map[s] = d;
			map[s.transform] = d.transform;
			foreach (Component c in s.comps.ToArray())
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				d.Attach(n);
				map[c] = n;
				from.Add(c);
				to.Add(n);
			}
			foreach (Transform child in s.transform.children.ToArray())
			{
				CopyObject(child.gameObject_, d.transform, map, from, to);
			}
			return d;
		}

		// Every instance field of the class chain: values, strings and Unity objects (remapped) are
		// copied, arrays copied with their elements remapped; other objects that the new component's
		// own initialisers made stay its own.
		private static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			Behaviour sb = s as Behaviour;
			if (sb != null)
			{
				((Behaviour)d).enabled_ = sb.enabled_;
			}
			for (Type t = s.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(d, CopyValue(f.GetValue(s), f.GetValue(d), f.FieldType, map));
				}
			}
		}

		private static object CopyValue(object v, object fresh, Type type, Dictionary<Object, Object> map)
		{
			if (v == null)
			{
				bool keep = fresh != null && !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && !type.IsArray;
				return keep ? fresh : null;
			}
			Object o = v as Object;
			if ((object)o != null)
			{
				Object r;
				return map.TryGetValue(o, out r) ? r : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				if (b.Rank == 1 && !b.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < b.Length; i++)
					{
						Object e = b.GetValue(i) as Object;
						Object r;
						if ((object)e != null && map.TryGetValue(e, out r))
						{
							b.SetValue(r, i);
						}
					}
				}
				return b;
			}
			if (v is string || v.GetType().IsValueType)
			{
				return v;
			}
			return fresh ?? v;
		}

		internal static MethodInfo FindMessage(Type type, string name)
		{
			MethodInfo m;
			if (messages.TryGetValue((type, name), out m))
			{
				return m;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					break;
				}
			}
			messages[(type, name)] = m;
			return m;
		}

		// A message by name, private ones too, declared on the class or a base class.
		internal static void Send(Component c, string name)
		{
			if (!(c is MonoBehaviour))
			{
				return;
			}
			MethodInfo m = FindMessage(c.GetType(), name);
			if (m != null)
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		// SendMessage: the method of that name taking arg, or taking nothing.
		internal static void Call(Component c, string name, object arg)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
					{
						m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, new object[] { arg }, null);
						return;
					}
					if (ps.Length == 0)
					{
						m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
						return;
					}
				}
			}
		}
	}
}
