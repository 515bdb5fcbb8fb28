/*
 * Gradient directions for RectBLGradation, which puts Col on top and ColGrd below.
 */
namespace XX
{
	public enum GRD
	{
		TOP2BOTTOM
	}
}
