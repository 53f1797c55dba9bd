/*
 * Lists Xft event kinds, with Sound first at 0.
 */
using UnityEngine;
using Xft;

namespace Xft
{
	/// <summary>
	/// Here Sound is 0 and CameraShake 1, the reverse of the global XftEventType, so casting
	/// numbers between the two enums changes their meaning.
	/// </summary>
	public enum XftEventType
	{
		Sound,
		CameraShake,
		Light,
		RadialBlur,
		Glow,
	}

}
