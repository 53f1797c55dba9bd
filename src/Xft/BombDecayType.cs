/*
 * Lists Xft bomb decay modes: none, linear and exponential, valued 0 to 2.
 */
namespace Xft
{
	public enum BOMBDECAYTYPE
	{
		None = 0,
		Linear = 1,
		Exponential = 2,
	}
}
