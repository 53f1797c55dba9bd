/*
 * Lists Xft bomb shapes: planar, spherical and cylindrical, valued 0 to 2.
 */
namespace Xft
{
	public enum BOMBTYPE
	{
		Planar = 0,
		Spherical = 1,
		Cylindrical = 2
	}
}
