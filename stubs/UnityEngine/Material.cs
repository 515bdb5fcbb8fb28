// Stand-in for Unity's Material: a shader and the properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private int renderQueue_ = -1;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Shader shader { get; set; }

		public Texture mainTexture
		{
			get { return this.GetTexture("_MainTex"); }
			set { this.SetTexture("_MainTex", value); }
		}

		// -1 until set: the shader's own queue.
		public int renderQueue
		{
			get { return this.renderQueue_; }
			set { this.renderQueue_ = value; }
		}

		public void SetColor(string name, Color value)
		{
			this.colors[name] = value;
		}

		public Color GetColor(string name)
		{
			Color c;
			return this.colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetFloat(string name, float value)
		{
			this.floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float f;
			return this.floats.TryGetValue(name, out f) ? f : 0f;
		}

		public void SetInt(string name, int value)
		{
			this.ints[name] = value;
		}

		public int GetInt(string name)
		{
			int i;
			return this.ints.TryGetValue(name, out i) ? i : 0;
		}

		public void SetTexture(string name, Texture value)
		{
			this.textures[name] = value;
		}

		public Texture GetTexture(string name)
		{
			Texture t;
			return this.textures.TryGetValue(name, out t) ? t : null;
		}
	}
}
