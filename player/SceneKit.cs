using System.Reflection;
using UnityEngine;
using XX;

namespace Player
{
	// What the scene builders share: objects, children, cameras and the serialized fields.
	internal static class SceneKit
	{
		// A scene object, or a child of a scene object or of a prefab.
		public static GameObject Obj(string name, Transform parent = null, bool rect = false)
		{
			GameObject g = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
			if (parent != null)
			{
				g.transform.SetParent(parent, false);
			}
			return g;
		}

		public static GameObject At(this GameObject g, float x, float y, float z = 0f)
		{
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		// At, in pixels.
		public static GameObject AtPx(this GameObject g, float x, float y)
		{
			return g.At(x / GM.ppu, y / GM.ppu);
		}

		public static GameObject Tag(this GameObject g, string tag)
		{
			g.tag = tag;
			return g;
		}

		// Sets a field as the inspector does, private [SerializeField] ones too.
		public static void Set(this object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		public static Material Mat(string shader)
		{
			return new Material(Shader.Find(shader));
		}

		public static Camera Cam(string name, string tag = null)
		{
			GameObject g = Obj(name).At(0f, 0f, -10f);
			if (tag != null)
			{
				g.tag = tag;
			}
			Camera c = g.AddComponent<Camera>();
			c.orthographic = true;
			c.orthographicSize = Screen.height / 2f / GM.ppu;
			return c;
		}

		public static Camera MainCamera()
		{
			return Cam("Main Camera", "MainCamera");
		}

		// The stage object: XX.IN with its four materials. It comes first in every scene so that
		// its Awake runs before the others; in a later scene the duplicate removes itself.
		public static void Stage()
		{
			IN stage = Obj("stage").AddComponent<IN>();
			stage.Set("MaterialForNormal", Mat("Renvatia/ShaderNormal"));
			stage.Set("MaterialForAdd", Mat("Renvatia/ShaderAdd"));
			stage.Set("MaterialForNormalSprite", Mat("Sprites/Default"));
			stage.Set("MaterialForAddSprite", Mat("Renvatia/SpriteAdd"));
		}
	}
}
