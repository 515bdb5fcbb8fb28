/*
 * An enum whose one value, AUTO, is the only setting it offers.
 */
namespace XX
{
	public enum UV_SETTYPE
	{
		AUTO
	}
}
