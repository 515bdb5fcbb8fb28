/*
 * Splits the text into lines and hands out one non-empty row per read call, split into fields by
 * the given regex. getIndex, Nm and slice_join read the fields of the last row read, so read must
 * have returned true first.
 */
using System.Text.RegularExpressions;

namespace XX
{
	/// <summary>
	/// Reads a text row by row: each row is split into fields, the first being cmd. Empty rows are
	/// skipped.
	/// </summary>
	public class CsvReader
	{
		private readonly string[] Alines;
		private readonly Regex RegSplit;
		private readonly bool trim;
		private int line_i;
		private string[] Afield;
		public string cmd;

		public static Regex RegSpace
		{
			get
			{
				return REG.RegSpace;
			}
		}

		public CsvReader(string text, Regex RegSplit, bool trim)
		{
			this.Alines = REG.RegLine.Split(text);
			this.RegSplit = RegSplit;
			this.trim = trim;
		}

		public bool read()
		{
			while (this.line_i < this.Alines.Length)
			{
				string line = this.Alines[this.line_i++];
				if (this.trim)
				{
					line = line.Trim();
				}
				if (line.Length == 0)
				{
					continue;
				}
				this.Afield = this.RegSplit.Split(line);
				this.cmd = this.Afield[0];
				return true;
			}
			return false;
		}

		public string getIndex(int i)
		{
			// An index past the last field gives an empty string instead of throwing.
			return (i < this.Afield.Length) ? this.Afield[i] : string.Empty;
		}

		public float Nm(int i, float def)
		{
			return X.Nm(this.getIndex(i), def);
		}

		public string slice_join(int start, string glue, string def)
		{
			// With fields a,b,c, start 1 and glue "," this gives "b,c".
			return (start >= this.Afield.Length) ? def : string.Join(glue, this.Afield, start, this.Afield.Length - start);
		}
	}
}
