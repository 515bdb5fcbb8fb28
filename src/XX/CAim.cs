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
			return aim >= 0 && aim < (int)PxlPose.AIM_MAX;
		}
	}
}
