// Stand-in for the Spine runtime's SpineAtlasAsset: an atlas text and the materials of its pages.
using UnityEngine;

namespace Spine.Unity
{
	public class SpineAtlasAsset : ScriptableObject
	{
		public TextAsset atlasFile;
		public Material[] materials;
		private Atlas atlas;

		public void Clear()
		{
			this.atlas = null;
		}

		// Reads the atlas again, so that changed materials are taken.
		public Atlas GetAtlas()
		{
			this.atlas = new Atlas(this.atlasFile.text, this.materials);
			return this.atlas;
		}
	}
}
