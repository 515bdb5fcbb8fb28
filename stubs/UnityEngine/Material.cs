// Stand-in for Unity's Material: a shader and the properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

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

		/// <summary>
		/// renderQueue starts at 0 here, while Unity reports the shader's own queue until one is
		/// set.
		/// </summary>
		public int renderQueue { get; set; }

		public void SetColor(string name, Color value)
		{
			this.properties[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			this.properties[name] = value;
		}

		public void SetInt(string name, int value)
		{
			this.properties[name] = value;
		}

		public void SetTexture(string name, Texture value)
		{
			this.properties[name] = value;
		}

		public Texture GetTexture(string name)
		{
			object t;
			return this.properties.TryGetValue(name, out t) ? t as Texture : null;
		}
	}
}
