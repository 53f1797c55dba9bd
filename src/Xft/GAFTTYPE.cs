/*
 * Holds two Xft GAFTTYPE modes: Planar at 0 and Spherical at 1.
 */
namespace Xft
{
	public enum GAFTTYPE
	{
		Planar = 0,
		Spherical = 1
	}
}
