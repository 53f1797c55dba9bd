/*
 * Chooses between a Fixed (0) and a Curve (1) Xft MAGTYPE setting.
 */
namespace Xft
{
	public enum MAGTYPE
	{
		Fixed = 0,
		Curve = 1
	}
	
}
