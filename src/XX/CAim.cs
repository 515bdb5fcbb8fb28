using PixelLiner;
namespace XX
{
	public static class CAim
	{
		/// <summary>
		/// True for the eight directions a pose can hold (AIM.L to AIM.RB).
		/// </summary>
		public static bool valid(int aim)
		{
			return X.BTW(0, aim, PxlPose.AIM_MAX);
		}
	}
}
