/*
 * Lists Xft direction shapes, from Planar at 0 to Cylindrical at 3.
 */
namespace Xft
{
	public enum DIRECTION_TYPE
	{
		Planar = 0,
		Cone =1,
		Sphere = 2,
		Cylindrical = 3
	}
}
