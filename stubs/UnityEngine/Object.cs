// Stand-in for Unity's Object: names, the "fake null" of destroyed objects, Destroy and Instantiate.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string name_ = "";

		// A component is named as its GameObject, as in Unity.
		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && c.gameObject_ != null ? c.gameObject_.name : this.name_;
			}
			set
			{
				Component c = this as Component;
				if (c != null && c.gameObject_ != null)
				{
					c.gameObject_.name = value;
				}
				else
				{
					this.name_ = value;
				}
			}
		}

		// A destroyed object equals null, as in Unity.
		private static bool Same(Object x, Object y)
		{
			if ((object)x == null)
			{
				return (object)y == null || y.destroyed;
			}
			if ((object)y == null)
			{
				return x.destroyed;
			}
			return (object)x == (object)y;
		}

		public static bool operator ==(Object x, Object y)
		{
			return Same(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !Same(x, y);
		}

		public override bool Equals(object other)
		{
			return (other == null || other is Object) && Same(this, other as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).dontDestroy = true;
		}

		// A copy of a GameObject's hierarchy (or of a component's GameObject, returning the copied component).
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject g = original as GameObject;
			Component c = original as Component;
			Dictionary<Object, Object> map;
			GameObject root = Engine.CloneTree((object)g != null ? g : c.gameObject_, position, rotation, out map);
			return (object)g != null ? (T)(Object)root : (T)map[c];
		}

		// The active scene objects' components of type T (or the active GameObjects when T is GameObject).
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			if (typeof(T) == typeof(GameObject))
			{
				foreach (GameObject g in Engine.objects)
				{
					if (Engine.Live(g))
					{
						list.Add((T)(Object)g);
					}
				}
				return list.ToArray();
			}
			foreach (Component c in Engine.components)
			{
				T t = c as T;
				if ((object)t != null && Engine.Live(c))
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}
	}
}
