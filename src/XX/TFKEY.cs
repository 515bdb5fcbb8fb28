namespace XX
{
	/// <summary>
	/// Shapes of a TransFader: SD a sliding wipe, SD2 the same with a half-transparent leading band,
	/// RECT56 growing squares, SC_STARDROP falling stars, MOVE_BLIND_2 blinds.
	/// </summary>
	public enum TFKEY
	{
		SD, SD2, RECT56, SC_STARDROP, MOVE_BLIND_2
	}
}
