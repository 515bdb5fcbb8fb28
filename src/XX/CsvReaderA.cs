namespace XX
{
	/// <summary>
	/// A CsvReader for comma separated rows; spaces around the commas are dropped.
	/// </summary>
	public class CsvReaderA : CsvReader
	{
		public CsvReaderA(string text, bool trim) : base(text, REG.RegComma, trim)
		{
		}
	}
}
