/*
 * Lists Xft collision kinds; Sphere is 0 and CollisionLayer follows at 1.
 */
namespace Xft
{
	public enum COLLITION_TYPE
	{
		Sphere = 0,
		CollisionLayer
	}
}
