/*
 * Integer 2-D point value type. It is built from a float point by ceiling, rounding or truncation
 * with overflow checks, from a packed 16/16-bit int, or from a size. It offers addition and
 * subtraction with points and sizes. Equality compares both coordinates, and Equals and != give
 * the same answer as ==. The struct is mutable through X, Y and Offset, so a change made on a
 * copy, such as one returned by a property, does not reach the original.
 */
using System;

namespace Pe
{
    public struct IntPoint
    {
        private int x;

        private int y;

        /// <summary>
        /// Left at its default, this is (0, 0), so IsEmpty() is true for it and == Empty matches
        /// any point at the origin.
        /// </summary>
        public static readonly IntPoint Empty;

        public static IntPoint Ceiling(FloatPoint value)
        {
            // checked makes NaN or out-of-range coordinates throw OverflowException instead of
            // wrapping.
            int x = checked((int)Math.Ceiling(value.X));
            int y = checked((int)Math.Ceiling(value.Y));
            return new IntPoint(x, y);
        }

        public static IntPoint Round(FloatPoint value)
        {
            // Math.Round uses banker's rounding, so 2.5 gives 2 and 3.5 gives 4.
            int x = checked((int)Math.Round(value.X));
            int y = checked((int)Math.Round(value.Y));
            return new IntPoint(x, y);
        }

        public static IntPoint Truncate(FloatPoint value)
        {
            // Casting truncates toward zero: -1.7 becomes -1, unlike Math.Floor.
            int x = checked((int)value.X);
            int y = checked((int)value.Y);
            return new IntPoint(x, y);
        }

        public static IntPoint Add(IntPoint pt, IntSize sz)
        {
            // Unlike the float conversions, these sums and differences are not in a checked block,
            // so they follow the project's overflow setting.
            return new IntPoint(pt.X + sz.GetWidth(), pt.Y + sz.GetHeight());
        }

        public static IntPoint Add(IntPoint pt1, IntPoint pt2)
        {
            return new IntPoint(pt1.X + pt2.X, pt1.Y + pt2.Y);
        }

        public static IntPoint Subtract(IntPoint pt, IntSize sz)
        {
            return new IntPoint(pt.X - sz.GetWidth(), pt.Y - sz.GetHeight());
        }

        public static IntPoint operator +(IntPoint pt, IntSize sz)
        {
            return Add(pt, sz);
        }

        public static IntPoint operator +(IntPoint pt1, IntPoint pt2)
        {
            return Add(pt1, pt2);
        }

        public static IntPoint operator -(IntPoint pt, IntSize sz)
        {
            return Subtract(pt, sz);
        }

        public static bool operator ==(IntPoint left, IntPoint right)
        {
            return left.X == right.X && left.Y == right.Y;
        }

        public static bool operator !=(IntPoint left, IntPoint right)
        {
            // This is the exact negation of ==: it is true when either coordinate differs.
            return (left.X != right.X || !(left.Y == right.Y)) ? true : false;
        }

        /// <summary>
        /// Reuses the coordinates as width and height, so (3, 4) becomes a 3 by 4 size.
        /// IntPoint(IntSize) below converts back.
        /// </summary>
        public static explicit operator IntSize(IntPoint point)
        {
            return new IntSize(point.X, point.Y);
        }

        public static implicit operator FloatPoint(IntPoint point)
        {
            return new FloatPoint(point.X, point.Y);
        }

        /// <summary>
        /// Unpacks Y from the high 16 bits (arithmetic shift, so it keeps the sign) and X from the
        /// low 16 bits with no sign. For example, 0x0003FFFF gives X=65535, Y=3.
        /// </summary>
        public IntPoint(int packed)
        {
            y = packed >> 16;
            x = packed & 0xffff;
        }

        public IntPoint(IntSize size)
        {
            x = size.GetWidth();
            y = size.GetHeight();
        }

        public IntPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public bool IsEmpty()
        {
            return x == 0 && y == 0;
        }

        public int X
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

        public int Y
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
            if (!(obj is IntPoint))
            {
                return false;
            }
            // Only a boxed IntPoint can compare equal. Any other type, including an IntSize with
            // the same values, returns false.
            return this == (IntPoint)obj;
        }

        public override int GetHashCode()
        {
            // XOR hash: every point with x == y hashes to 0, and (a, b) collides with (b, a).
            return x ^ y;
        }

        public void Offset(int dx, int dy)
        {
            // Mutates this instance in place rather than returning a new point.
            x += dx;
            y += dy;
        }

        public override string ToString()
        {
            // For example, (3, 4) formats as "3 x 4".
            return $"{x} x {y}";
        }
    }
}
