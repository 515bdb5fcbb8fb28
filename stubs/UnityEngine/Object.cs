// Stand-in for Unity's Object: names, the "fake null" of destroyed objects, Destroy and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int nextId;
		internal int instanceId = ++nextId;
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

		public int GetInstanceID()
		{
			return this.instanceId;
		}

		private static bool Same(Object x, Object y)
		{
			bool xNull = (object)x == null;
			bool yNull = (object)y == null;
			if (xNull && yNull)
			{
				return true;
			}
			if (yNull)
			{
				return x.destroyed;
			}
			if (xNull)
			{
				return y.destroyed;
			}
			return x.instanceId == y.instanceId;
		}

		public static bool operator ==(Object x, Object y)
		{
			return Same(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !Same(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return !Same(exists, null);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
			{
				return false;
			}
			return Same(this, o);
		}

		public override int GetHashCode()
		{
			return this.instanceId;
		}

		public override string ToString()
		{
			return this.name + " (" + this.GetType().FullName + ")";
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject;
			if ((object)g == null && target is Component)
			{
				g = ((Component)target).gameObject_;
			}
			if ((object)g != null)
			{
				g.transform.root.gameObject_.dontDestroy = true;
			}
		}

		// A copy of a GameObject's hierarchy (or of a component's GameObject, returning the copied component).
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			if ((object)original == null || original.destroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject g = original as GameObject;
			Component c = original as Component;
			if ((object)g == null && (object)c == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.instanceId = ++nextId;
				copy.name_ = original.name_ + "(Clone)";
				return (T)copy;
			}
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
