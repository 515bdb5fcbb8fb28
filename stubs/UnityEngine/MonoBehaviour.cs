// Stand-in for Unity's MonoBehaviour: the engine calls its messages (Awake, Start, Update ...) by name.

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
