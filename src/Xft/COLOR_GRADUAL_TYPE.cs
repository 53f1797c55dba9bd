/*
 * Lists Xft colour gradual modes: clamp, loop and reverse, valued 0 to 2.
 */
namespace Xft
{
	public enum COLOR_GRADUAL_TYPE
	{
		CLAMP = 0,
		LOOP = 1,
		REVERSE = 2,
	}
}
