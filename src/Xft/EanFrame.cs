/*
 * Holds one rectangular frame as X, Y, Width and Height.
 */
using UnityEngine;

namespace Xft
{
	public struct EanFrame 
	{
		/// <summary>
		/// Each field is an unsigned 16-bit value, so it ranges from 0 to 65535.
		/// </summary>
		public ushort X;
		public ushort Y;
		public ushort Width;
		public ushort Height;
		
	}
}
