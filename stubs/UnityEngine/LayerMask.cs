// Stand-in for Unity's LayerMask: Unity's built-in layers and the project's named ones.

namespace UnityEngine
{
	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
			case "Default": return 0;
			case "TransparentFX": return 1;
			case "Ignore Raycast": return 2;
			case "Water": return 4;
			case "UI": return 5;
			case "UIG": return 8;
			case "UIGT": return 9;
			case "CSPIC": return 10;
			default: return -1;
			}
		}
	}
}
