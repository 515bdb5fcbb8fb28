using System;
using System.Reflection;
using UnityEngine;
using XX;

namespace Player
{
	// What the scene builders share: objects, children, prefabs, cameras and the serialized fields.
	internal static class SceneKit
	{
		public const float ppu = 64f;

		// A scene object, or a child of a scene object.
		public static GameObject Obj(string name, Transform parent = null, bool rect = false)
		{
			GameObject g = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
			if (parent != null)
			{
				g.transform.SetParent(parent, false);
			}
			return g;
		}

		// A prefab's object (an asset): the root when parent is null, else a child of the prefab.
		public static GameObject Asset(string name, Transform parent = null, bool rect = false)
		{
			return parent == null ? Engine.Prefab(name) : Obj(name, parent, rect);
		}

		public static GameObject At(this GameObject g, float x, float y, float z = 0f)
		{
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		// At, in pixels (x and y; z stays in units).
		public static GameObject AtPx(this GameObject g, float x, float y, float z = 0f)
		{
			return g.At(x / ppu, y / ppu, z);
		}

		public static GameObject Tag(this GameObject g, string tag)
		{
			g.tag = tag;
			return g;
		}

		// Sets a field as the inspector does, private [SerializeField] ones too, declared on the
		// class or on a base class.
		public static T Set<T>(this T target, string field, object value) where T : class
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (fi != null)
				{
					fi.SetValue(target, value);
					return target;
				}
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		public static Material Mat(string shader)
		{
			return new Material(Shader.Find(shader));
		}

		// A blank sprite of w x h pixels (the art the scene would hold).
		public static Sprite BlankSprite(int w, int h)
		{
			return Sprite.Create(new Texture2D(w, h), new Rect(0f, 0f, w, h), new Vector2(0.5f, 0.5f), ppu);
		}

		public static Camera Cam(string name, float x = 0f, float y = 0f, string tag = null)
		{
			GameObject g = Obj(name).At(x, y, -10f);
			if (tag != null)
			{
				g.tag = tag;
			}
			Camera c = g.AddComponent<Camera>();
			c.orthographic = true;
			c.orthographicSize = Screen.height / 2f / ppu;
			return c;
		}

		public static Camera MainCamera()
		{
			return Cam("Main Camera", 0f, 0f, "MainCamera");
		}

		// The stage object: XX.IN with its four materials. It comes first in every scene so that
		// its Awake runs before the others; in a later scene the duplicate removes itself.
		public static IN Stage()
		{
			IN stage = Obj("stage").AddComponent<IN>();
			stage.Set("MaterialForNormal", Mat("Renvatia/ShaderNormal"));
			stage.Set("MaterialForAdd", Mat("Renvatia/ShaderAdd"));
			stage.Set("MaterialForNormalSprite", Mat("Sprites/Default"));
			stage.Set("MaterialForAddSprite", Mat("Renvatia/SpriteAdd"));
			return stage;
		}
	}
}
