// Stand-in for Unity's UnityException: what the engine throws for a misuse of its API.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
