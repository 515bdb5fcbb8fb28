// Stand-in for Unity's Renderer: what is set on it is kept; nothing is drawn.

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] materials_ = new Material[0];

		public bool enabled { get; set; } = true;

		// The first of the materials.
		public Material material
		{
			get { return this.materials_.Length > 0 ? this.materials_[0] : null; }
			set
			{
				if (this.materials_.Length == 0)
				{
					this.materials_ = new Material[1];
				}
				this.materials_[0] = value;
			}
		}

		// The getter gives a new array each time, as Unity's does.
		public Material[] materials
		{
			get { return (Material[])this.materials_.Clone(); }
			set { this.materials_ = (Material[])value.Clone(); }
		}

		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}
}
