/*
 * Lists Xft emitter shapes, from POINT at 0 to Mesh at 5.
 */
namespace Xft
{
	public enum EMITTYPE
	{
		POINT = 0,
		BOX = 1,
		SPHERE = 2,
		CIRCLE = 3,
		LINE = 4,
		Mesh =5
	}
}
