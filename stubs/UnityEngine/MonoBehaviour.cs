// Stand-in for Unity's MonoBehaviour: the engine calls its messages (Awake, Start, Update ...) by name.
using System;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
