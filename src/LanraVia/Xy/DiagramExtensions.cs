/*
 * Helpers for the 2×n arrays from GetCurvePoints: they pull out one row as floats, then flip or
 * shift that row in place.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Xy
{
   public static class DiagramExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float[] GetColumn(this double[,] array, int column)
        {
            // Length/2 equals n because the array has exactly two rows; column selects row 0 (x)
            // or 1 (y).
            int l = array.Length / 2;

            float[] values = new float[l];

            for (int i = 0; i < l; i++) 
                values[i] = (float)array[column, i];

            return values;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Mirror(this float[] column, float y)
        {
            for (int i = 0; i < column.Length; i++)
                column[i] = y - column[i];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Offset(this float[] column, float offset)
        {
            for (int i = 0; i < column.Length; i++)
                column[i] = column[i] + offset;
        }
    }
}
