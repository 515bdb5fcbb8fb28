// Stand-in for UnityEngine.Playables: the game imports the namespace and uses nothing from it,
// so it holds one empty type only to make the namespace exist.
namespace UnityEngine.Playables
{
	internal static class PlayablesNamespace
	{
	}
}
