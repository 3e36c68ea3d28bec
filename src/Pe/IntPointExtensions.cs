/*
 * Integer point helpers for clamping, negation and Euclidean distance.
 */
using System;

namespace Pe
{
    public static class IntPointExtensions
    {
        /// <summary>
        /// The upper limit is the width or height itself, not one less: with width 10, X 15 becomes
        /// 10 and X -4 becomes 0.
        /// </summary>
        public static IntPoint Clamp(this IntPoint point, IntSize size)
        {
            return new IntPoint
            {
                X = Math.Min(Math.Max(0, point.X), size.GetWidth()),
                Y = Math.Min(Math.Max(0, point.Y), size.GetHeight())
            };
        }

        public static IntPoint Clamp(this IntPoint point, IntRect bounds)
        {
            return new IntPoint
            {
                X = Math.Min(Math.Max(bounds.X, point.X), bounds.GetRight()),
                Y = Math.Min(Math.Max(bounds.Y, point.Y), bounds.GetBottom())
            };
        }

        public static IntPoint Negate(this IntPoint point)
        {
            return new IntPoint
            {
                X = -point.X,
                Y = -point.Y
            };
        }

        public static double DistanceTo(this IntPoint point, IntPoint other)
        {
            // Differences and squares are taken in int before Sqrt, so coordinate gaps above 46340
            // overflow.
            return Math.Sqrt((point.X - other.X) * (point.X - other.X) + (point.Y - other.Y) * (point.Y - other.Y));
        }
    }
}
