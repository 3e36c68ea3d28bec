/*
 * Gives the value formatters and string parsers extension-method syntax. Each method forwards its
 * arguments unchanged to a static method of Units, except ToStringCoo, which goes to
 * Coordinatesystems. No state is kept here; all rounding, units and parsing rules live in the
 * called methods.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Geo
{
    /// <summary>
    /// The Units formatters and parsers in the extension form the statistics code calls them in (value.ToStringDist()
    /// ...); Units itself cannot hold extension methods, it is not a static class.
    /// </summary>
    public static class UnitsExtensions
    {
        /// <summary>
        /// Optional defaults are compiled into each call site from this signature, so a changed
        /// default reaches callers only after they are rebuilt. All four flags are passed on in the
        /// same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDist(this double s_meter, bool no_unit = false, bool meter_below_1km = false, bool empty_if_0 = false, bool dont_round_meter = false)
            => Units.ToStringDist(s_meter, no_unit, meter_below_1km, empty_if_0, dont_round_meter);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringSpeed(this double s_kmh, bool no_unit = false, bool speed_is_metersecond = false)
            => Units.ToStringSpeed(s_kmh, no_unit, speed_is_metersecond);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringAlt(this double s_meter, bool no_unit = false)
            => Units.ToStringAlt(s_meter, no_unit);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCourse(this double s_degree)
            => Units.ToStringCourse(s_degree);

        /// <summary>
        /// Coordinate text comes from Coordinatesystems, not Units.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCoo(this Coordinate coo)
            => Coordinatesystems.ToStringCoo(coo);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringTimeOffset(this Coordinate coo)
            => Units.ToStringTimeOffset(coo);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringArea(this double s_squaremeter, bool no_unit = false)
            => Units.ToStringArea(s_squaremeter, no_unit);

        /// <summary>
        /// The receiver type picks between the two ToStringDuration overloads: a double counted as
        /// seconds, or the TimeSpan one below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDuration(this double seconds)
            => Units.ToStringDuration(seconds);

        /// <summary>
        /// The parsers extend string, so callers write text.StringToInt(); Units decides what null
        /// or unparsable text gives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int StringToInt(this string val)
            => Units.StringToInt(val);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double StringToDouble(this string val)
            => Units.StringToDouble(val);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDuration(this System.TimeSpan t)
            => Units.ToStringDuration(t);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatSizeMem(this long size_in_bytes)
            => Units.FormatSizeMem(size_in_bytes);
    }
}
