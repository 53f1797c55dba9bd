/*
 * Holds the Xft affector type numbers.
 */
namespace Xft
{
	/// <summary>
	/// Each affector has an explicit value from 0 to 11, so it keeps its number if members are
	/// reordered.
	/// </summary>
	public enum AFFECTORTYPE 
	{
		RotateAffector = 0,
		UVAffector = 1,
		UVRotAffector = 2,
		ScaleAffector = 3,
		ColorAffector = 4,
		GravityAffector = 5,
		BombAffector = 6,
		AirFieldAffector = 7,
		JetAffector = 8,
		VortexAffector = 9,
		TurbulenceAffector = 10,
		DragAffector  =11
	}
}
