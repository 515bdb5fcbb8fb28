using System.Text.RegularExpressions;

namespace XX
{
	/// <summary>
	/// The shared regular expressions of the text readers.
	/// </summary>
	public static class REG
	{
		internal static Regex RegSpace;
		internal static Regex RegComma;
		internal static Regex RegLine;

		static REG()
		{
			REG.initReg();
		}

		public static void initReg()
		{
			REG.RegSpace = new Regex("[ \\t\\u3000]+");
			REG.RegComma = new Regex("\\s*,\\s*");
			REG.RegLine = new Regex("\\r\\n|\\r|\\n");
		}
	}
}
