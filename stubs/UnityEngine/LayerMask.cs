// Stand-in for Unity's LayerMask: the project's named layers.

namespace UnityEngine
{
	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
			case "UIG": return 8;
			case "UIGT": return 9;
			case "CSPIC": return 10;
			default: return -1;
			}
		}
	}
}
