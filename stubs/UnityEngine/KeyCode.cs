// Stand-in for Unity's KeyCode: the keys the game reads.
namespace UnityEngine
{
	public enum KeyCode
	{
		A, C, D, S, W, X, Y, Z, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow
	}
}
