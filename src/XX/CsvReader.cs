using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace XX
{
	/// <summary>
	/// Reads a text row by row: each row is split into fields, the first being cmd. Empty rows and
	/// rows starting with "//" are skipped.
	/// </summary>
	public class CsvReader
	{
		private readonly string[] Alines;
		private readonly Regex RegSplit;
		private readonly bool trim;
		private int line_i;
		protected string[] Afield = new string[0];
		public string cmd = string.Empty;

		public static Regex RegSpace
		{
			get
			{
				return REG.RegSpace;
			}
		}

		public CsvReader(string text, Regex RegSplit, bool trim)
		{
			this.Alines = REG.RegLine.Split(text ?? string.Empty);
			this.RegSplit = RegSplit;
			this.trim = trim;
		}

		protected virtual string[] splitLine(string line)
		{
			return this.RegSplit.Split(line);
		}

		public bool read()
		{
			while (this.line_i < this.Alines.Length)
			{
				string text = this.Alines[this.line_i++];
				if (this.trim)
				{
					text = text.Trim();
				}
				if (text.Trim().Length == 0 || text.TrimStart().StartsWith("//"))
				{
					continue;
				}
				this.Afield = this.splitLine(text);
				this.cmd = this.Afield[0];
				return true;
			}
			this.Afield = new string[0];
			this.cmd = string.Empty;
			return false;
		}

		public string getIndex(int i)
		{
			return (i >= 0 && i < this.Afield.Length) ? this.Afield[i] : string.Empty;
		}

		public float Nm(int i, float def)
		{
			return X.Nm(this.getIndex(i), def);
		}

		public string slice_join(int start, string glue, string def)
		{
			if (start >= this.Afield.Length)
			{
				return def;
			}
			List<string> list = new List<string>();
			for (int i = X.Mx(start, 0); i < this.Afield.Length; i++)
			{
				list.Add(this.Afield[i]);
			}
			return string.Join(glue, list);
		}
	}
}
