// Stand-in for Unity's Mesh: the vertices, uv, colours and triangles set on it.

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		private Vector3[] vertices_ = new Vector3[0];
		private Vector2[] uv_ = new Vector2[0];
		private int[] triangles_ = new int[0];
		private Color32[] colors32_ = new Color32[0];

		// The getters give copies, as Unity's do.
		public Vector3[] vertices
		{
			get { return (Vector3[])this.vertices_.Clone(); }
			set { this.vertices_ = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])this.uv_.Clone(); }
			set { this.uv_ = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])this.triangles_.Clone(); }
			set { this.triangles_ = value == null ? new int[0] : (int[])value.Clone(); }
		}

		public Color32[] colors32
		{
			get { return (Color32[])this.colors32_.Clone(); }
			set { this.colors32_ = value == null ? new Color32[0] : (Color32[])value.Clone(); }
		}

		public void Clear()
		{
			this.vertices_ = new Vector3[0];
			this.uv_ = new Vector2[0];
			this.triangles_ = new int[0];
			this.colors32_ = new Color32[0];
		}

		// Bounds and normals matter only to drawing, which the stand-in does not do.
		public void RecalculateBounds()
		{
		}

		public void RecalculateNormals()
		{
		}
	}
}
