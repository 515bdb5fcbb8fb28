// Stand-in for Unity's GameObject: a named object with a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool dontDestroy;
		// The root of a prefab made by Engine.Prefab: it and everything under it are assets.
		internal bool prefabRoot;
		private Transform transform_;

		public GameObject(string name) : this(name, typeof(Transform))
		{
		}

		// Unity's form that names the components at once; only the kind of transform is passed here.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add(this);
			this.transform_ = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			this.Attach(this.transform_);
		}

		public Transform transform
		{
			get { return this.transform_; }
		}

		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool isStatic { get; set; }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = this.transform_; t != null; t = t.parent_)
				{
					if (!t.gameObject_.activeSelf_)
					{
						return false;
					}
				}
				return true;
			}
		}

		// Under a prefab root: an asset, never in a scene.
		internal bool IsAsset
		{
			get { return this.transform_.root.gameObject_.prefabRoot; }
		}

		internal void Attach(Component c)
		{
			c.gameObject_ = this;
			this.comps.Add(c);
			Engine.components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (this.GetComponent(req.m_Type0) == null)
				{
					this.AddComponent(req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			this.Attach(c);
			Engine.Wake(new List<Component> { c });
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)this.GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in this.comps)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if (this.activeSelf_ == value)
			{
				return;
			}
			Engine.ChangeHierarchy(this, () => this.activeSelf_ = value);
		}

		// The first active scene object of that name.
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
			{
				if (g.name == name && Engine.Live(g))
				{
					return g;
				}
			}
			return null;
		}

		// Calls the method of that name (private too, with no parameter or one that takes arg) on every
		// MonoBehaviour of this active object.
		public void SendMessage(string methodName, object arg)
		{
			if (this.destroyed || !this.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in this.comps.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					Engine.Call(c, methodName, arg);
				}
			}
		}
	}
}
