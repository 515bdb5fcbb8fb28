namespace XX
{
	/// <summary>
	/// One track of Basic/Data/_bgm: its key and the values of its rows.
	/// </summary>
	public class BGMData
	{
		public readonly string key;
		public float bpm = 150f;
		public bool check_beat;
		public int shift;

		public BGMData(string key, int index)
		{
			this.key = key;
		}

		public void setValue(string key, string value)
		{
			switch (key)
			{
			case "bpm":
				this.bpm = X.Nm(value, this.bpm);
				break;
			case "check_beat":
				this.check_beat = X.Nm(value, 0f) != 0f;
				break;
			case "shift":
				this.shift = (int)X.Nm(value, (float)this.shift);
				break;
			}
		}
	}
}
