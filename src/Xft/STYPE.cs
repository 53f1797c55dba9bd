/*
 * Lists Xft STYPE modes, BILLBOARD, BILLBOARD_SELF and XZ, valued 0 to 2.
 */
namespace Xft
{
	public enum STYPE
	{
		BILLBOARD = 0,
		BILLBOARD_SELF = 1,
		XZ = 2
		
	}
}
