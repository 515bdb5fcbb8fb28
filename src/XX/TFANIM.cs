namespace XX
{
	/// <summary>
	/// Order in which a TransFader covers the screen.
	/// </summary>
	public enum TFANIM
	{
		L2R, R2L, T2B, EXPAND, WHOLE, ARROW_R, NANAMEDOOR_TR_BL
	}
}
