// Stand-in for Unity's MeshRenderer: draws the MeshFilter's mesh in Unity; here it keeps its settings.

namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
