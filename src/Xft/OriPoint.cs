/*
 * Lists nine Xft ORIPOINT positions, from CENTER at 0 to RIGHT_CENTER at 8.
 */
namespace Xft
{
	public enum ORIPOINT
	{
		CENTER = 0,
		LEFT_UP = 1,
		LEFT_BOTTOM = 2,
		RIGHT_BOTTOM = 3,
		RIGHT_UP = 4,
		BOTTOM_CENTER = 5,
		TOP_CENTER = 6,
		LEFT_CENTER = 7,
		RIGHT_CENTER = 8
	}
}
