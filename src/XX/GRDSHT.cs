/*
 * Colour-shift setting enum whose only member is NO_COLORSHIFT.
 */
namespace XX
{
	public enum GRDSHT
	{
		NO_COLORSHIFT
	}
}
