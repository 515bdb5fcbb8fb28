// Stand-in for Unity's MeshFilter: the mesh of its object.

namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		private Mesh mesh_;

		// As in Unity, reading it with none set makes a new empty mesh.
		public Mesh mesh
		{
			get
			{
				if (this.mesh_ == null)
				{
					this.mesh_ = new Mesh();
				}
				return this.mesh_;
			}
			set { this.mesh_ = value; }
		}
	}
}
