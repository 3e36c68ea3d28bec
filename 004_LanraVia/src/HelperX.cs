using System;
using System.Linq;
using System.Runtime.CompilerServices;
using LanraVia.Geo;

namespace LanraVia
{
    /// <summary>
    /// Small helpers used all over the program: ranges, angles, flags, number filters, dates.
    /// </summary>
    public static class HelperX
    {
        /// <summary>Limits value to min..max.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Clip(ref double value, double min, double max)
        {
            if (value < min) value = min;
            if (value > max) value = max;
        }

        /// <summary>True when min &lt;= value &lt;= max.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsBetween(double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        /// <summary>Brings an angle into -180..180 degrees (e.g. 190 gives -170).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Fix180(ref double degree)
        {
            degree %= 360.0;
            if (degree > 180.0) degree -= 360.0;
            if (degree < -180.0) degree += 360.0;
        }

        /// <summary>Brings an angle into 0..360 degrees (e.g. -10 gives 350).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Fix360(ref double degree)
        {
            degree %= 360.0;
            if (degree < 0) degree += 360.0;
        }

        /// <summary>True when all bits of flag are set in value.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFlagSet(int value, int flag)
        {
            return (value & flag) == flag;
        }

        /// <summary>Keeps the characters of a plain number: 0-9, minus and the decimal marks (e.g. "1200 m" gives "1200").</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Filter_09(string text)
        {
            if (text == null) return string.Empty;
            return new string(text.Where(c => (c >= '0' && c <= '9') || c == '-' || c == '.' || c == ',').ToArray());
        }

        /// <summary>Keeps the characters of a number in any script's digits, with sign, decimal marks and exponent.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Filter_digit(string text)
        {
            if (text == null) return string.Empty;
            return new string(text.Where(c => char.IsDigit(c) || c == '-' || c == '+' || c == '.' || c == ',' || c == 'e' || c == 'E').ToArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DateToString(DateTime date)
        {
            return Units.DateToString(date);
        }

        /// <summary>
        /// The bytes of a colour int (0xAARRGGBB) in memory order: blue, green, red, alpha.
        /// </summary>
        public static byte[] Color2Argb(int color)
        {
            return BitConverter.GetBytes(color);
        }
    }
}
