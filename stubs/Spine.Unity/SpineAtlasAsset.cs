// Stand-in for the Spine runtime's SpineAtlasAsset: an atlas text and the materials of its pages.
using UnityEngine;

namespace Spine.Unity
{
	public class SpineAtlasAsset : ScriptableObject
	{
		public TextAsset atlasFile;
		public Material[] materials;

		// Nothing is drawn, so no atlas is built from the text: there is nothing to forget or read again.
		public void Clear()
		{
		}

		public void GetAtlas()
		{
		}
	}
}
