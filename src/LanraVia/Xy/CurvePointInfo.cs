/*
 * Describes one point on a curve in pixel and data form, with display labels, nearest point index
 * and map coordinate.
 */
using LanraVia.Geo;
using System.Runtime.CompilerServices;

namespace LanraVia.Xy
{
    public struct CurvePointInfo
    {
        public double UiX, UiY;
        public double X, Y;
        public string LabelX, LabelY;
        /// <summary>
        /// When Ok is false, no point was found and ToString returns an empty string.
        /// </summary>
        public bool Ok;
        public int Pos1;
        public Coordinate Coordinate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (!Ok)
                return "";

            return LabelX + " / " + LabelY;
        }

    }
}
