namespace XX
{
	/// <summary>
	/// A CsvReader for comma separated rows, each field trimmed.
	/// </summary>
	public class CsvReaderA : CsvReader
	{
		public CsvReaderA(string text, bool trim) : base(text, null, trim)
		{
		}

		protected override string[] splitLine(string line)
		{
			string[] array = REG.RegComma.Split(line);
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = array[i].Trim();
			}
			return array;
		}
	}
}
