/*
 * Holds an axis-aligned box as min/max pairs on three axes and tests containment against a
 * north/south/east/west rectangle in either direction. Only X and Y feed the center, size and
 * containment members; Z is stored but unused by them. X is treated as east-west and Y as
 * north-south, and every bound is inclusive.
 */
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Cyterix
{
    public class BoundingBox
	{
		/// <summary>
		/// Nothing orders these pairs, and the containment tests are only meaningful when x0 &lt;=
		/// x1 and y0 &lt;= y1.
		/// </summary>
		float x0, x1, y0, y1, z0, z1;

		public float X0
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return x0; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { x0 = value; }
		}
		public float X1
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return x1; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { x1 = value; }
		}
		public float Y0
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return y0; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { y0 = value; }
		}
		public float Y1
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return y1; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { y1 = value; }
		}
		public float Z0
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return z0; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { z0 = value; }
		}
		public float Z1
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return z1; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { z1 = value; }
		}

		public float CenterX { [MethodImpl(MethodImplOptions.NoInlining)] get { return (X0 + X1) / 2; } }
		public float CenterY { [MethodImpl(MethodImplOptions.NoInlining)] get { return (Y0 + Y1) / 2; } }
		/// <summary>
		/// Adds the X and Y extents rather than multiplying them. For example, X0=0, X1=4, Y0=1,
		/// Y1=4 gives 4 + 3 = 7. Math.Abs keeps the result the same if a pair is swapped.
		/// </summary>
		public float Size { [MethodImpl(MethodImplOptions.NoInlining)] get { return Math.Abs(X1 - X0) + Math.Abs(Y1 - Y0); } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool FullyContains(double north, double south, double east, double west)
		{
			if (north > Y1) { return false; }
			if (south < Y0) { return false; }
			if (east > X1) { return false; }
			if (west < X0) { return false; }
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsFullyIn(double north, double south, double east, double west)
		{
			if (Y1 > north) { return false; }
			if (Y0 < south) { return false; }
			if (X1 > east) { return false; }
			if (X0 < west) { return false; }
			return true;
		}
	}
}
