/*
 * Turns one RMC sentence into a waypoint. The checksum is checked first, then the fields. The
 * waypoint is written only after position and time have both parsed, so a no_fix result leaves it
 * untouched.
 */
using System;
using System.Globalization;
using LanraVia.Db;

namespace LanraVia.Gps
{
    /// <summary>Reads NMEA sentences into a waypoint (position, time, speed in km/h, course).</summary>
    public static class NMEA
    {
        public enum eStatus
        {
            no_fix,
            qvpos_ok,
        }

        /// <summary>Fills the waypoint from a $GPRMC sentence (leading "$" optional, checksum checked when given):
        /// qvpos_ok for a valid fix ("A"), no_fix for a void fix, a bad checksum or any other sentence.</summary>
        public static eStatus ParseWp(Waypoint wp, string sentence)
        {
            if (string.IsNullOrEmpty(sentence))
                return eStatus.no_fix;
            var s = sentence.Trim().TrimStart('$');
            var star = s.IndexOf('*');
            // The checksum is the XOR of every character between the dollar and the star, compared
            // as two hex digits. Fewer than two characters after the star skip the check.
            if (star >= 0)
            {
                int sum = 0;
                foreach (var c in s.Substring(0, star))
                    sum ^= c;
                var given = s.Substring(star + 1);
                if (given.Length >= 2 && !string.Equals(sum.ToString("X2"), given.Substring(0, 2), StringComparison.OrdinalIgnoreCase))
                    return eStatus.no_fix;
                s = s.Substring(0, star);
            }
            var f = s.Split(',');
            // Only the RMC suffix is tested, so any talker prefix passes. Fields: 1 time, 3 to 6
            // latitude and longitude with their hemispheres, 7 knots, 8 course, 9 date.
            if (f.Length < 10 || !f[0].EndsWith("RMC", StringComparison.Ordinal) || f[2] != "A")
                return eStatus.no_fix;

            double lat = DegMin(f[3], f[4] == "S"), lon = DegMin(f[5], f[6] == "W");
            if (double.IsNaN(lat) || double.IsNaN(lon))
                return eStatus.no_fix;
            // Date then time form ddMMyyHHmmss, read as UTC; fractional seconds after the dot are
            // dropped.
            if (!DateTime.TryParseExact(f[9] + f[1].Split('.')[0], "ddMMyyHHmmss", CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var time))
                return eStatus.no_fix;

            wp.Lat = lat;
            wp.Lon = lon;
            wp.Datetime = time;
            // Speed and course are optional: an empty field keeps the old value. 10 knots becomes
            // 18.52 km/h.
            if (double.TryParse(f[7], NumberStyles.Float, CultureInfo.InvariantCulture, out var knots))
                wp.Speed = knots * 1.852;
            if (double.TryParse(f[8], NumberStyles.Float, CultureInfo.InvariantCulture, out var course))
                wp.Course = course;
            return eStatus.qvpos_ok;
        }

        // "4807.0380" (ddmm.mmmm / dddmm.mmmm) -> 48.1173 degrees
        static double DegMin(string v, bool negative)
        {
            if (!double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var dm))
                return double.NaN;
            // Longitude works alike: 01131.000 gives 11 + 31/60 = 11.5167 degrees. An empty field
            // gives NaN, which rejects the sentence.
            var deg = Math.Floor(dm / 100);
            var res = deg + (dm - deg * 100) / 60;
            return negative ? -res : res;
        }
    }
}
