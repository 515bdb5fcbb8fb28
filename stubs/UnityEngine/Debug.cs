// Stand-in for Unity's Debug: a log line goes to Engine.Output.

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Output(message == null ? "Null" : message.ToString());
		}
	}
}
