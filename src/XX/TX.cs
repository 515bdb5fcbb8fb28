using System.Collections.Generic;

namespace XX
{
	public static class TX
	{
		private static List<FnTxListener> AListenerEval = new List<FnTxListener>();
		private static float eval_value;

		public static void initTx()
		{
			TX.AListenerEval = new List<FnTxListener>();
			TX.eval_value = 0f;
		}

		public static bool noe(string s)
		{
			return string.IsNullOrEmpty(s);
		}

		public static int countLine(string s)
		{
			if (TX.noe(s))
			{
				return 0;
			}
			return REG.RegLine.Split(s).Length;
		}

		public static string join(string glue, int[] A)
		{
			return string.Join(glue, A);
		}

		/// <summary>
		/// Characters from start up to (not including) end; a negative end means the end of s.
		/// </summary>
		public static string slice(string s, int start, int end = -1)
		{
			return (end < 0) ? s.Substring(start) : s.Substring(start, end - start);
		}

		/// <summary>
		/// A listener is asked for the value of a name the evaluator does not know; it answers
		/// through InputE and returns true, or returns false to let the next listener try.
		/// </summary>
		public static void addListenerEval(FnTxListener Fn)
		{
			if (!TX.AListenerEval.Contains(Fn))
			{
				TX.AListenerEval.Add(Fn);
			}
		}

		public static void InputE(int v)
		{
			TX.eval_value = v;
		}
	}
}
