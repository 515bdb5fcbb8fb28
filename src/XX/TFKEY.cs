namespace XX
{
	/// <summary>
	/// Shapes of a TransFader: SD and SD2 a sliding wipe (a fade with WHOLE), RECT56 growing
	/// squares, SC_STARDROP falling stars, MOVE_BLIND_2 blinds.
	/// </summary>
	public enum TFKEY
	{
		SD, SD2, RECT56, SC_STARDROP, MOVE_BLIND_2
	}
}
