/*
 * Lists Xft ways to emit, by rate, distance or curve, valued 0 to 2.
 */
namespace Xft
{
	public enum EEmitWay
	{
		ByRate = 0,
		ByDistance,
		ByCurve,
	}

}
