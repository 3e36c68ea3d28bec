/*
 * Extension helpers for FloatPoint cover scaling by powers, conversion to IntPoint, clamping into
 * a size or rectangle, vector add, subtract and negate, distance and rotation. Each method builds
 * a new point from the input's X and Y, and the caller's point is never changed because FloatPoint
 * is a struct passed by value. Rotate without an origin passes FloatPoint.Empty, the default
 * (0,0), to the overload that takes an origin.
 */
using System;

namespace Pe
{
    public static class FloatPointExtensions
    {
        /// <summary>
        /// Scales by baseValue^exponent; the defaults double the point, and a negative exponent
        /// shrinks it.
        /// </summary>
        public static FloatPoint MultiplyByPower(this FloatPoint point, int exponent = 1, double baseValue = 2.0)
        {
            // The power is computed in double and cast to float once. Exponent 3 gives 8, so (1.5,
            // -2) becomes (12, -16); a power too large for float becomes Infinity.
            float factor = (float)Math.Pow(baseValue, exponent);
            return new FloatPoint
            {
                X = point.X * factor,
                Y = point.Y * factor
            };
        }

        public static FloatPoint DivideByPower(this FloatPoint point, int exponent = 1, double baseValue = 2.0)
        {
            // Reciprocal of the power, so DivideByPower(p, n) equals MultiplyByPower(p, -n) up to
            // rounding.
            float factor = (float)(1.0 / Math.Pow(baseValue, exponent));
            return new FloatPoint
            {
                X = point.X * factor,
                Y = point.Y * factor
            };
        }

        /// <summary>
        /// Truncates toward zero without overflow checking, unlike IntPoint.Truncate, which throws.
        /// </summary>
        public static IntPoint ToIntPoint(this FloatPoint point)
        {
            return new IntPoint
            {
                X = (int)point.X,
                Y = (int)point.Y
            };
        }

        /// <summary>
        /// Each axis is limited to the range 0 to the size's extent. With size 40x30, (-3, 50)
        /// gives (0, 30).
        /// </summary>
        public static FloatPoint Clamp(this FloatPoint point, FloatSize size)
        {
            return new FloatPoint
            {
                X = Math.Min(Math.Max(0f, point.X), size.GetWidth()),
                Y = Math.Min(Math.Max(0f, point.Y), size.GetHeight())
            };
        }

        /// <summary>
        /// Max runs before Min, so with a negative width or height the result is the right or
        /// bottom edge. With bounds (10,10,20,20), (5,40) gives (10,30).
        /// </summary>
        public static FloatPoint Clamp(this FloatPoint point, FloatRect bounds)
        {
            return new FloatPoint
            {
                X = Math.Min(Math.Max(bounds.X, point.X), bounds.GetRight()),
                Y = Math.Min(Math.Max(bounds.Y, point.Y), bounds.GetBottom())
            };
        }

        public static FloatPoint Negate(this FloatPoint point)
        {
            return new FloatPoint
            {
                X = -point.X,
                Y = -point.Y
            };
        }

        public static FloatPoint AddPoint(this FloatPoint point, FloatPoint other)
        {
            return new FloatPoint
            {
                X = point.X + other.X,
                Y = point.Y + other.Y
            };
        }

        public static FloatPoint SubtractPoint(this FloatPoint point, FloatPoint other)
        {
            return new FloatPoint
            {
                X = point.X - other.X,
                Y = point.Y - other.Y
            };
        }

        public static double DistanceTo(this FloatPoint point, FloatPoint other)
        {
            // The differences and squares are computed in float before Math.Sqrt widens the sum.
            // From (0,0) to (3,4) this gives 5.
            return Math.Sqrt((point.X - other.X) * (point.X - other.X) + (point.Y - other.Y) * (point.Y - other.Y));
        }

        /// <summary>
        /// Counter-clockwise in a Y-up system, which appears clockwise on a Y-down screen. Rotating
        /// (1,0) by 90° about the origin gives (0,1).
        /// </summary>
        public static FloatPoint Rotate(this FloatPoint point, double degrees, FloatPoint origin)
        {
            double radians = degrees * (Math.PI / 180.0);
            // cos(π/2) is not exactly zero, so rotating (1,0) by 90° gives an X that is tiny but
            // non-zero.
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            return new FloatPoint
            {
                X = (float)(cos * (point.X - origin.X) - sin * (point.Y - origin.Y) + origin.X),
                Y = (float)(sin * (point.X - origin.X) + cos * (point.Y - origin.Y) + origin.Y)
            };
        }

        public static FloatPoint Rotate(this FloatPoint point, double degrees)
        {
            return Rotate(point, degrees, FloatPoint.Empty);
        }

        public static IntPoint ToRoundedIntPoint(this FloatPoint point)
        {
            return IntPoint.Round(point);
        }
    }
}
