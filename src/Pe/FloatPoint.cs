/*
 * Stores a single-precision 2D point and offsets it by float or integer sizes through the static
 * Add and Subtract methods, which the + and - operators call. Equality compares both coordinates
 * exactly with ==, and Equals, != and GetHashCode are built to agree with it.
 */
using System.Globalization;

namespace Pe
{
    public struct FloatPoint
    {
        private float x;

        private float y;

        /// <summary>
        /// Never assigned, so it stays the default (0, 0), the value IsEmpty tests for.
        /// </summary>
        public static readonly FloatPoint Empty;

        public static FloatPoint Add(FloatPoint pt, FloatSize sz)
        {
            return new FloatPoint(pt.X + sz.GetWidth(), pt.Y + sz.GetHeight());
        }

        public static FloatPoint Subtract(FloatPoint pt, FloatSize sz)
        {
            return new FloatPoint(pt.X - sz.GetWidth(), pt.Y - sz.GetHeight());
        }

        public static FloatPoint Add(FloatPoint pt, IntSize sz)
        {
            return new FloatPoint(pt.X + sz.GetWidth(), pt.Y + sz.GetHeight());
        }

        public static FloatPoint Subtract(FloatPoint pt, IntSize sz)
        {
            return new FloatPoint(pt.X - sz.GetWidth(), pt.Y - sz.GetHeight());
        }

        public static FloatPoint operator +(FloatPoint pt, FloatSize sz)
        {
            return Add(pt, sz);
        }

        public static FloatPoint operator -(FloatPoint pt, FloatSize sz)
        {
            return Subtract(pt, sz);
        }

        public static FloatPoint operator +(FloatPoint pt, IntSize sz)
        {
            return Add(pt, sz);
        }

        public static FloatPoint operator -(FloatPoint pt, IntSize sz)
        {
            return Subtract(pt, sz);
        }

        public static bool operator ==(FloatPoint left, FloatPoint right)
        {
            // This is a plain float comparison: a NaN coordinate makes a point unequal even to
            // itself, while 0 and -0 compare equal.
            return left.X == right.X && left.Y == right.Y;
        }

        public static bool operator !=(FloatPoint left, FloatPoint right)
        {
            return (left.X != right.X || !(left.Y == right.Y)) ? true : false;
        }

        public FloatPoint(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public bool IsEmpty()
        {
            return x == 0.0 && y == 0.0;
        }

        public float X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public float Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FloatPoint))
            {
                return false;
            }
            return this == (FloatPoint)obj;
        }

        public override int GetHashCode()
        {
            // Casting truncates toward zero, so (1.2, 3.9) and (1.7, 3.1) both hash to 1 ^ 3 = 2.
            // Points that are == always share a hash.
            return (int)x ^ (int)y;
        }

        public override string ToString()
        {
            // Uses the current culture, so the decimal separator in output such as "1.5 x 2"
            // follows the machine's settings.
            return $"{x.ToString(CultureInfo.CurrentCulture)} x {y.ToString(CultureInfo.CurrentCulture)}";
        }
    }
}
