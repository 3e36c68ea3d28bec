/*
 * Formats and parses the app's distances, speeds, altitudes, areas, courses, durations, ages,
 * sizes and coordinates as display strings, using unit settings held in static fields. Init reads
 * a flag set and writes each unit group's text and conversion factor, for example kilometers per
 * display distance unit. The unit-aware ToString and Parse methods divide or multiply by those
 * factors, so Init must run before values are shown, or the metric defaults in the field
 * initializers apply. The other helpers format numbers with a fixed en-US culture, round map
 * scales to a table of known values, and build age phrases from localized resource lists that are
 * split on first use.
 */
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Geo
{
    public class Units
    {
        public static string Degree = "°";
        public static string LetterN = "N";
        public static string LetterS = "S";
        /// <summary>
        /// East letter for the compass rose: the first character of the localized east word,
        /// upper-cased. The resource must therefore hold at least one character when the class is
        /// first used. The other three directions are fixed letters.
        /// </summary>
        public static string LetterO = Localization.AppResources.CoordinatesEast.Substring(0, 1).ToUpper();
        public static string LetterW = "W";

        /// <summary>
        /// Each *_fact is how many base units (kilometers, km/h, square kilometers, meters) one
        /// display unit holds; formatting divides by it and parsing multiplies by it. The starting
        /// values are the metric settings used until Init changes them.
        /// </summary>
        static double area_fact = 1;
        static string area_text = "km^2";
        static double dist_fact = 1;
        static string dist_text = "km";
        static double speed_fact = 1;
        static string speed_text = "km/h";
        static double alt_fact = 1;
        /// <summary>
        /// Feet-to-display factor, the opposite of alt_fact: 0.3048 when meters are shown and 1
        /// when feet are. For example, with meters selected, 1000 ft × 0.3048 = 304.8.
        /// </summary>
        static double alt_fact_1 = 1;
        static string alt_text = "m";
        /// <summary>
        /// Digits kept after rounding in ToStringCourse; only Init sets it, to 0 or 1.
        /// </summary>
        static int course_decimals = 0;
        /// <summary>
        /// Fixed en-US culture for output that must carry '.' as the decimal separator whatever the
        /// device language, as used by the FormatDouble*US and StringTo* helpers.
        /// </summary>
        static System.Globalization.CultureInfo ci_us = new System.Globalization.CultureInfo("en-US");
        static string area_capt;
        static string dist_capt;
        static string speed_capt;
        static string alt_capt;
        static string course_text;
        static string course_capt;

        /// <summary>
        /// Known map scale values in ascending order. RoundScaleValue returns the first entry that
        /// is not below its input, so the list must stay ascending for it to return the smallest
        /// match.
        /// </summary>
        static double[] _scaleValues = { 0.01, 0.025, 0.05, 0.075, 0.1, 0.25, 0.5, 0.75,
                                     1, 2.5, 5, 7.5, 10, 25, 50, 75, 100, 250, 500, 750, 1000, 2500, 5000, 7500, 10000, 25000, 50000, 75000,
                                     100000, 250000, 500000, 750000, 1000000, 2500000, 5000000, 7500000, 10000000, 25000000, 50000000, 75000000 };



        //----------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init(eUnits current_units)
        //----------------------------------------------
        {
            // Each unit group is tested one flag after another. When several flags of the same
            // group pass, the last block run wins: DistMiles and DistNauticmiles together give nm.
            // A group with no passing flag keeps whatever the previous Init or the field defaults
            // left. The Metric preset gives km, km/h, m, zero course decimals and ha.
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.DistKilometer))
            {
                dist_text = "km";
                dist_fact = 1.0;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.DistMeter))
            {
                dist_text = "m";
                // Meters as the display distance: one display unit is 0.001 km, so ToStringDist's
                // division turns 1500 m back into about 1500.
                dist_fact = 0.001f;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.DistMiles))
            {
                dist_text = "mi";
                dist_fact = 1.609344;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.DistNauticmiles))
            {
                dist_text = "nm";
                dist_fact = 1.852;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.SpeedKilometerHour))
            {
                speed_text = "km/h";
                speed_fact = 1.0;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.SpeedMeterSecond))
            {
                speed_text = "m/s";
                // m/s: one display unit is 3.6 km/h, so 36 km/h divides down to 10.
                speed_fact = 3.6f;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.SpeedMilesHour))
            {
                speed_text = "mp/h";
                speed_fact = 1.609344;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.SpeedKnots))
            {
                speed_text = "kt";
                speed_fact = 1.852;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.AltMeter))
            {
                alt_text = "m";
                alt_fact = 1.0;
                alt_fact_1 = 0.3048;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.AltFeet))
            {
                alt_text = "ft";
                alt_fact = 0.3048;
                alt_fact_1 = 1.0;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.CourseRound0))
            {
                course_decimals = 0;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.CourseRound1))
            {
                course_decimals = 1;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.AreaSquareKilometer))
            {
                area_text = "km^2";
                area_fact = 1.0;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.AreaSquareMeter))
            {
                area_text = "m^2";
                // Area factors are square kilometers per display unit: 0.000001 for m², 0.0001 for
                // ar and 0.01 for ha.
                area_fact = 0.000001f;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.AreaAr))
            {
                area_text = "ar";
                area_fact = 0.0001f;
            }
            if (HelperX.IsFlagSet((int)current_units, (int)eUnits.AreaHectar))
            {
                area_text = "ha";
                area_fact = 0.01f;
            }
        }

        public static string DistText { [MethodImpl(MethodImplOptions.NoInlining)] get { return dist_text; } }

        public static string SpeedText { [MethodImpl(MethodImplOptions.NoInlining)] get { return speed_text; } }

        public static string AltText { [MethodImpl(MethodImplOptions.NoInlining)] get { return alt_text; } }

        public static string AreaText { [MethodImpl(MethodImplOptions.NoInlining)] get { return area_text; } }

        /// <summary>
        /// Kilometers per display distance unit, for example 1.609344 for miles; dividing
        /// kilometers by it gives display units.
        /// </summary>
        public static double DistFactor { [MethodImpl(MethodImplOptions.NoInlining)] get { return dist_fact; } }

        public static double SpeedFactor { [MethodImpl(MethodImplOptions.NoInlining)] get { return speed_fact; } }

        public static double AltFactor { [MethodImpl(MethodImplOptions.NoInlining)] get { return alt_fact; } }

        /// <summary>
        /// Multiplier that turns a value in feet into the display altitude unit (see alt_fact_1).
        /// </summary>
        public static double AltFactor1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return alt_fact_1; } }

        public static double AreaFactor { [MethodImpl(MethodImplOptions.NoInlining)] get { return area_fact; } }

        /// <summary>
        /// Builds a rounded spoken distance, always in meters or kilometers and independent of
        /// Init. Below 1 km the meter value snaps to steps of 10, 50 or 100 through
        /// Convert.ToInt32, which rounds halves to even: 25 gives 20 meter, 35 gives 40, 320 gives
        /// 300 and 750 gives 800. Nonzero values under 5 m give "0 meter", while exact zero returns
        /// a bare "0". From 1 km on it switches to kilometers: 4321 gives "4.3 kilometer" and 12600
        /// gives "13 kilometer". short_units drops the space and uses m/km.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDistSpeech(double s_meter, bool short_units = false)
        {
            var unit = short_units ? "m" : " meter";
            var unit_km = short_units ? "km" : " kilometer";
            var value_km = s_meter / 1000f;

            if (s_meter == 0)
            {
                return "0";
            }
            else if (s_meter < 100)
            {
                return (Convert.ToInt32(s_meter / 10f) * 10).ToString() + unit;
            }
            else if (s_meter < 500)
            {
                return (Convert.ToInt32(s_meter / 50f) * 50).ToString() + unit;
            }
            else if (s_meter < 1000)
            {
                return (Convert.ToInt32(s_meter / 100f) * 100).ToString() + unit;
            }
            else if (s_meter < 10000)
            {
                return value_km.ToString("0.0") + unit_km;
            }
            else
            {
                return value_km.ToString("0") + unit_km;
            }
        }

        /// <summary>
        /// Years up to 2000 produce an empty string; this includes default(DateTime), which
        /// StringToDateTime returns on failure. Later dates use the current culture's default
        /// format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDatetime(DateTime date)
        {
            if (date.Year > 2000)
                return date.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Converts meters to display units as meters / DistFactor / 1000 and picks the precision
        /// by size: two decimals below 10, one below 100, none above. It then appends the unit text
        /// unless no_unit is set. With km, 5432 gives "5.43km", 54321 gives "54.3km" and 543210
        /// gives "543km"; with miles, 5000 gives 3.107, shown as "3.11mi". empty_if_0 applies only
        /// when the converted value is exactly zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDist(double s_meter, bool no_unit = false, bool meter_below_1km = false, bool empty_if_0 = false, bool dont_round_meter = false)
        {


            string s = null;
            double m = s_meter / dist_fact / 1000;

            if ((m == 0) && empty_if_0)
                return "";

            // The below-1 test is in display units, so with miles anything under about 1609 m
            // counts. With meter_below_1km the raw meters are shown with a literal "m", whatever
            // dist_text is. dont_round_meter rounds to the nearest integer, halves to even.
            // Otherwise the value is floored to steps of 10 below 100, 50 below 300 and 100 above,
            // so 87 gives 80m, 280 gives 250m and 950 gives 900m. Without the flag the value keeps
            // two decimals: 250 m gives "0.25km".
            if (m < 1)
            {
                if (meter_below_1km)
                {
                    if (dont_round_meter)
                        s_meter = Convert.ToInt32(s_meter);
                    else
                    if (s_meter < 100)
                        s_meter = Math.Floor(s_meter / 10) * 10;
                    else
                    if (s_meter < 300)
                        s_meter = Math.Floor(s_meter / 50) * 50;
                    else
                        s_meter = Math.Floor(s_meter / 100) * 100;

                    return s_meter.ToString() + "m";
                }
                else
                    s = m.ToString("0.00");
            }
            else
            if (m < 10)
                s = m.ToString("0.00");
            else
            if (m < 100)
                s = m.ToString("0.0");
            else
                s = m.ToString("0");



            if (!no_unit)
            {
                s = s + dist_text;
            }

            return s;
        }


        /// <summary>
        /// Same conversion as ToStringDist, but always with two decimals and no unit: 1234 m in km
        /// gives "1.23".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDist00(double s_meter)
        {
            return (s_meter / dist_fact / 1000).ToString("0.00");
        }

        /// <summary>
        /// Returns null, not an empty string, when only_if_not_zero is set and the change is zero.
        /// The altitude part comes from ToStringAlt in display units. The grade uses raw meters for
        /// both values and is floored before the absolute value is taken: a rise of 15 m over 200 m
        /// gives 7.5 and "7%", while a drop of 15 m gives -7.5, then -8 and "8%". A zero distance
        /// leaves the percentage out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringAltChange(double alt_change_m, double dist_m, bool only_if_not_zero)
        {
            string s = null;

            if ((!only_if_not_zero) || (alt_change_m != 0))
            {
                s = ToStringAlt(alt_change_m);

                if (dist_m != 0)
                {
                    double c = Math.Abs(Math.Floor(alt_change_m / dist_m * 100));
                    s += " (" + c + "%)";
                }
            }
            return s;
        }




        /// <summary>
        /// Integer division truncates to whole thousands before formatting. "1" and ":" are literal
        /// characters in the custom format, so 25499 becomes "1:25,000" with the current culture's
        /// group separator. Zero returns an empty string, and inputs below 1000 truncate to 0,
        /// which the "#,#" part renders as nothing after the prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringMapscale(int scale)
        {
            if (scale == 0) return "";
            scale = scale / 1000 * 1000;
            return scale.ToString("1:#,#");
        }


        /// <summary>
        /// At a scale of 1:n, 10 cm on the map is n/10000 km on the ground, so 50000 gives
        /// "10cm=5.0km". The text is always in kilometers, regardless of Init.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string MapScaleLegend(int scale)
        {
            if (scale == 0) return "";
            return $"10cm={(scale / 10000f).ToString("0.0")}km";
        }

        /// <summary>
        /// A leading space is always added, but no plus sign, so negative values show only their
        /// own minus: -4 gives " -4%". Returns empty when only_if_not_zero is set and the value is
        /// zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringInclination(int inclination_percent, bool only_if_not_zero)
        {
            string s = string.Empty;

            if ((!only_if_not_zero) || (inclination_percent != 0))
            {
                var sign = " ";
                s = sign + inclination_percent.ToString() + "%";
            }
            return s;
        }



        /// <summary>
        /// Uses ToStringDist's defaults, so short distances appear as fractions of the display unit
        /// (250 m gives "0.25km"), followed by the compass letters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDistCourseRose(double s_meter, double course)
        {
            return ToStringDist(s_meter) + " " + ToStringCourseWindrose(course);
        }


        /// <summary>
        /// With meter_below_1km, 350 m shows as "350m" rather than "0.35km". dont_round_meter keeps
        /// it to the whole meter instead of the 10/50/100 steps. The distance is followed by the
        /// course in degrees and its compass letters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDistCourse(double s_meter, double course, bool meter_below_1km = false)
        {
            return ToStringDist(s_meter, meter_below_1km: meter_below_1km, dont_round_meter: true) + " " + ToStringCourse(course) + ToStringCourseWindrose(course);
        }

        /// <summary>
        /// Same parts as ToStringDistCourse, without meters below one unit and with a line break
        /// between distance and course for a two-line display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDistCourse2(double s_meter, double course)
        {
            return ToStringDist(s_meter, false, false, false, false) + "\n" + ToStringCourse(course) + ToStringCourseWindrose(course);
        }


        /// <summary>
        /// The input is km/h, or m/s when speed_is_metersecond is set (multiplied by 3.6 first),
        /// and is divided by SpeedFactor. The precision branch tests the raw input, not the
        /// converted value: zero gives "0", inputs under 10 keep one decimal, and others are
        /// rounded with group separators. For example, 5 km/h in knots is 2.70, shown as "2.7kt",
        /// and 36 km/h in m/s gives "10m/s". NaN is treated as zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringSpeed(double s_kmh, bool no_unit = false, bool speed_is_metersecond = false)
        {
            if (double.IsNaN(s_kmh)) s_kmh = 0;

            string s = null;

            double sp;
            if (speed_is_metersecond) sp = s_kmh * 3.6 / speed_fact;
            else sp = s_kmh / speed_fact;

            if (s_kmh == 0)
                s = "0";
            else
                if (s_kmh < 10)
                s = sp.ToString("0.0");
            else
                s = sp.ToString("#,#");

            if (!no_unit)
            {
                s = s + speed_text;
            }
            return s;
        }

        /// <summary>
        /// Rounding to course_decimals happens before HelperX.Fix360, so with zero decimals a value
        /// such as 359.6 reaches that call as 360. The number uses the current culture's default
        /// formatting, followed by the degree sign.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCourse(double s_degree)
        {
            if (double.IsNaN(s_degree)) s_degree = 0;

            s_degree = Math.Round(s_degree, course_decimals);
            HelperX.Fix360(ref s_degree);
            string s = s_degree.ToString() + Degree;
            return s;
        }


        /// <summary>
        /// Sixteen 22.5° sectors are centered on the compass points, with boundaries at 11.25 + k ×
        /// 22.5; values from 348.75 up wrap back to north. For example, 92.4 gives the east letter
        /// and 200 gives SSW. NaN returns empty before the wrap, and the final empty return is
        /// reached only if the value is NaN after HelperX.Fix360.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCourseWindrose(double sp)
        {
            if (double.IsNaN(sp))
                return "";

            HelperX.Fix360(ref sp);
            if (sp < 11.25)
                return LetterN;
            if (sp < 33.75)
                return LetterN + LetterN + LetterO;
            if (sp < 56.25)
                return LetterN + LetterO;
            if (sp < 78.75)
                return LetterO + LetterN + LetterO;
            if (sp < 101.25)
                return LetterO;
            if (sp < 123.75)
                return LetterO + LetterS + LetterO;
            if (sp < 146.25)
                return LetterS + LetterO;
            if (sp < 168.75)
                return LetterS + LetterS + LetterO;
            if (sp < 191.25)
                return LetterS;
            if (sp < 213.75)
                return LetterS + LetterS + LetterW;
            if (sp < 236.25)
                return LetterS + LetterW;
            if (sp < 258.75)
                return LetterW + LetterS + LetterW;
            if (sp < 281.25)
                return LetterW;
            if (sp < 303.75)
                return LetterW + LetterN + LetterW;
            if (sp < 326.25)
                return LetterN + LetterW;
            if (sp < 348.75)
                return LetterN + LetterN + LetterW;
            if (sp >= 348.75)
                return LetterN;

            return "";
        }



        /// <summary>
        /// Without a valid position the text is name, the localized no-position text, then message.
        /// Otherwise it is name, timestamp with " utc", coordinates, altitude, speed, course and
        /// message, in that order. Trim removes the outer spaces left by an empty name or message.
        /// A timestamp from before the current UTC year is replaced by the current UTC time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCoordinateForSend(Coordinate coo, string name, string message)
        {
            if (!coo.IsOk)
            {
                return string.Format("{1} {0} {2}", Localization.AppResources.TextNoGpsPosition, name, message).Trim();
            }
            else
            {
                var dt = coo.Datetime;
                if (dt.Year < DateTime.UtcNow.Year)
                    dt = DateTime.UtcNow;

                return string.Format("{5} {0} {1} {2} {3} {4} {6}", HelperX.DateToString(dt) + " utc",
                       Coordinatesystems.ToStringCoo(coo), ToStringAlt(coo.Altitude), ToStringSpeed(coo.Speed), ToStringCourse(coo.Course), name, message).Trim();
            }
        }

        /// <summary>
        /// Builds three lines plus accuracy: timestamp, then coordinates with altitude, then speed
        /// with course. The accuracies go through ToStringDist with meters below one display unit,
        /// so its 10/50/100 flooring applies: with km, 4.7 m gives "0m" and 15 m gives "10m".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringLocation(Coordinate coo)
        {
            if (!coo.IsOk)
            {
                return Localization.AppResources.TextNoGpsPosition;
            }
            else
            {
                return string.Format("{0}\n{1} {2}\n{3} {4}\nAccuracy h/v: {5}/{6}",
                    coo.Datetime.ToString(),
                   Coordinatesystems.ToStringCoo(coo), ToStringAlt(coo.Altitude), ToStringSpeed(coo.Speed), ToStringCourse(coo.Course), ToStringDist(coo.More.HorizontalAccuracy, false, true, false, false), ToStringDist(coo.More.VerticalAccuracy, false, true, false, false));
            }
        }




        /// <summary>
        /// Builds a map query link with latitude, then longitude, at five decimals in en-US format,
        /// so the '.' decimal point cannot clash with the ',' between the two values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCoordinateBing(Coordinate coo)
        {
            return string.Format("http://maps.live.com/?where1={0},{1}",
                        FormatDouble5US(coo.Latitude), FormatDouble5US(coo.Longitude));
        }


        /// <summary>
        /// Zero gives an empty string, so callers can append the result directly. The custom
        /// formats print no decimals and round the fraction: 2 gives "+2h", -2 gives "-2h" and 5.5
        /// gives "+6h".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringTimeOffset(double offsethours)
        {
            if (offsethours == 0) return string.Empty;
            if (offsethours < 0) return offsethours.ToString("#h");
            return offsethours.ToString("+#h");
        }


        /// <summary>
        /// A nonzero GMT offset wins and is labeled "gmt". Otherwise the current offset is labeled
        /// "local", and a zero current offset leaves only "local".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringTimeOffset(Coordinate coo)
        {
            string text = coo.More.GmtTimezomeOffset != 0 ? "gmt" : "local";
            var offset = coo.More.GmtTimezomeOffset != 0 ? coo.More.GmtTimezomeOffset : coo.More.CurrentTimezomeOffset;
            return text + ToStringTimeOffset(offset);
        }



        /// <summary>
        /// Divides meters by AltFactor and rounds to an integer with group separators. The "#,#"
        /// format renders zero, and values that round to zero, as an empty string, which is then
        /// replaced by "0". For example, 1234.5 m with feet is 4050.2, shown as "4,050ft" under a
        /// culture that uses ',' for grouping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringAlt(double s_meter, bool no_unit = false)
        {
            if (double.IsNaN(s_meter)) s_meter = 0;

            string s = null;
            double a = s_meter / alt_fact;
            s = a.ToString("#,#");

            if ((s == null) || (s == String.Empty))
                s = "0";

            if (!no_unit)
            {
                s = s + alt_text;
            }
            return s;
        }



        /// <summary>
        /// Reverse of ToStringAlt: the filtered text is read as display units and multiplied by
        /// AltFactor, so "1000" with feet gives 304.8 m. On failure alt_meter is set to 0 and false
        /// is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ParseAlt(string alt_string, out double alt_meter)
        {
            // filter chars
            double dout = 0;
            if (Double.TryParse(HelperX.Filter_09(alt_string), out dout))
            {
                alt_meter = dout * alt_fact;
                return true;
            }
            else
            {
                alt_meter = 0;
                return false;
            }
        }



        /// <summary>
        /// Convenience form; a failed parse and a real zero both return 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ParseAlt(string alt_string)
        {
            // filter chars
            double dout = 0;
            ParseAlt(alt_string, out dout);
            return dout;
        }


        /// <summary>
        /// The text is read as display speed units and multiplied by SpeedFactor to give km/h, so
        /// "10" in knots gives 18.52. Unparsable text returns 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ParseSpeed(string speed_string)
        {
            // filter chars
            double dout = 0;
            if (Double.TryParse(HelperX.Filter_09(speed_string), out dout))
            {
                return dout * speed_fact;
            }
            else
            {
                return 0;
            }
        }


        /////////////////////////////
        /////////////////////////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringArea(double s_squaremeter, bool no_unit = false)
        {
            // Zero input returns an empty string, unlike ToStringAlt. The value is divided by
            // AreaFactor and rounded with group separators: an input of 2.5 with hectares (factor
            // 0.01) gives 250 and "250ha". Results that round to zero become "0".
            string s = null;
            if (s_squaremeter == 0) return "";


            double a = s_squaremeter / area_fact;
            s = a.ToString("#,#");

            if ((s == null) || (s == String.Empty))
                s = "0";

            if (!no_unit)
            {
                s = s + area_text;
            }
            return s;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCoo(Coordinate coo)
        {
            return Coordinatesystems.ToStringCoo(coo);
        }



        /// <summary>
        /// The thresholds are strict, and the formats print the TimeSpan's components, not its
        /// totals. For example, 1 day 2 h 5 min gives "1d-2h5m", 90 min gives "1h30m", 75 s gives
        /// "1m15s" and 45 s gives "45s".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDuration(TimeSpan t)
        {
            if (t.TotalDays > 1)
                return t.ToString(@"d\d\-h\hm\m");
            if (t.TotalHours > 1)
                return t.ToString(@"h\hm\m");
            if (t.TotalMinutes > 1)
                return t.ToString(@"m\ms\s");

            // below 1min
            return t.ToString(@"s\s");
        }


        /// <summary>
        /// The cast truncates fractional seconds, so 59.9 gives "59s".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDuration(double seconds)
        {
            return ToStringDuration(new TimeSpan(0, 0, (int)seconds));
        }



        /// <summary>
        /// Today means the same day-of-month and less than 24 hours back, shown as HH:mm. Anything
        /// else under two days shows the localized yesterday text, for example 22:00 seen at 10:00
        /// the next morning. Under 31 days gives day.month, otherwise day.month.two-digit year.
        /// Both sides use local time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDateShort(DateTime date_localtime)
        {
            var days_diff = (DateTime.Now - date_localtime).TotalDays;
            if (DateTime.Now.Day == date_localtime.Day && days_diff < 1)
            {
                return date_localtime.ToString("HH:mm");
            }
            else if (days_diff < 2)
            {
                return Localization.AppResources.TextYesterday;
            }
            else if (days_diff < 31)
            {
                return date_localtime.ToString("dd.MM");
            }
            else
            {
                return date_localtime.ToString("dd.MM.yy");
            }
        }

        /// <summary>
        /// time_phrases[0] and time_phrases_one[0] are format patterns with the count as {0} and a
        /// unit phrase as {1}. The branches pass phrase 2 with the minute count, 3 with hours, 4
        /// with days, 5 with weeks and 6 with months. Entry 8 is returned unchanged when less than
        /// a minute has passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringAge(DateTime date_utc)
        {

            if (time_phrases == null)
            {
                time_phrases = Localization.AppResources.TimePhrases.Split('|');
                time_phrases_one = Localization.AppResources.TimePhrasesOne.Split('|');
            }

            // sage rounds the count with Math.Round, halves to even. When the result is 1 it uses
            // the singular arrays with a literal "1"; otherwise it uses the plural arrays.
            Func<double, int, string> sage = (double c, int i) =>
            {
                string text = "";
                int I = (int)Math.Round(c, 0);
                if (I == 1)
                    text = string.Format(time_phrases_one[0], "1", time_phrases_one[i]);
                else
                    text = String.Format(time_phrases[0], I.ToString("0"), time_phrases[i]);
                return text;
            };


            var now = DateTime.Now.ToUniversalTime();
            var days_diff = (now - date_utc).TotalDays;
            // Counted from UTC now. On the same day and under 24 h, more than two hours shows
            // hours (3.4 h gives 3); otherwise minutes, so up to 120 minutes appear as minutes
            // (1.6 h gives 96). After that: the yesterday text under 2 days, days under 7, weeks
            // under 40 days (20 days gives 2.86, so 3), and otherwise months of 30.5 days (100
            // days gives 3.28, so 3).
            if (now.Day == date_utc.Day && days_diff < 1)
            {
                var hours_diff = days_diff * 24;

                if (hours_diff > 2)
                    return sage(hours_diff, 3);

                var minutes_diff = hours_diff * 60;
                if (minutes_diff < 1)
                {
                    return time_phrases[8];
                }
                else
                {
                    return sage(minutes_diff, 2);
                }
            }
            else if (days_diff < 2)
            {
                return Localization.AppResources.TextYesterday;
            }
            else if (days_diff < 7)
            {
                return sage(days_diff, 4);
            }
            else if (days_diff < 40)
            {
                return sage(days_diff / 7f, 5);
            }
            else
            {
                return sage(days_diff / 30.5f, 6);
            }
        }

        /// <summary>
        /// Same ranges and phrase indices as ToStringAge, but the counts are formatted directly
        /// with "0" and always use the plural patterns, even for a count of 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringAge_old(DateTime date_utc)
        {

            if (time_phrases == null)
            {
                time_phrases = Localization.AppResources.TimePhrases.Split('|');
                time_phrases_one = Localization.AppResources.TimePhrasesOne.Split('|');
            }

            var now = DateTime.Now.ToUniversalTime();
            var days_diff = (now - date_utc).TotalDays;
            if (now.Day == date_utc.Day && days_diff < 1)
            {
                var hours_diff = days_diff * 24;

                if (hours_diff > 2)
                    return String.Format(time_phrases[0], hours_diff.ToString("0"), time_phrases[3]);

                var minutes_diff = hours_diff * 60;
                if (minutes_diff < 1)
                {
                    return time_phrases[8];
                }
                else
                {
                    return String.Format(time_phrases[0], minutes_diff.ToString("0"), time_phrases[2]);
                }
            }
            else if (days_diff < 2)
            {
                return Localization.AppResources.TextYesterday;
            }
            else if (days_diff < 7)
            {
                return String.Format(time_phrases[0], days_diff.ToString("0"), time_phrases[4]);
            }
            else if (days_diff < 40)
            {
                return String.Format(time_phrases[0], (days_diff / 7f).ToString("0"), time_phrases[5]);
            }
            else
            {
                return String.Format(time_phrases[0], (days_diff / 30.5f).ToString("0"), time_phrases[6]);
            }
        }



        /// <summary>
        /// Auto picks the largest binary unit the size reaches (1024, 1024² or 1024³). MegaPixel is
        /// used only when passed explicitly, and it also divides by 1024². For example, 1,572,864
        /// gives 1.5, shown as "1.5 MB", and 1023 gives "1,023 byte" with the current culture's
        /// grouping. Zero gives "0 byte" in auto mode, unless empty_if_zero returns an empty string
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatSizeMem(long size_in_bytes, eSizeUnit unit = eSizeUnit.Auto, bool empty_if_zero = false)
        {
            string s1 = "";

            if (size_in_bytes == 0 && empty_if_zero)
                return string.Empty;

            // calc size unit if auto
            if (unit == eSizeUnit.Auto)
            {
                if (size_in_bytes >= 1024 * 1024 * 1024)
                    unit = eSizeUnit.Gigabytes;
                else
                if (size_in_bytes >= 1024 * 1024)
                    unit = eSizeUnit.Megabytes;
                else
                if (size_in_bytes >= 1024)
                    unit = eSizeUnit.Kilobytes;
                else
                    unit = eSizeUnit.Bytes;
            }


            double value = size_in_bytes;

            switch (unit)
            {
                case eSizeUnit.Gigabytes:
                    s1 = (value / (1024 * 1024 * 1024f)).ToString("0.0 GB");
                    break;
                case eSizeUnit.Megabytes:
                    s1 = (value / (1024 * 1024f)).ToString("0.0 MB");
                    break;
                case eSizeUnit.Kilobytes:
                    s1 = (value / 1024f).ToString("0.0 KB");
                    break;

                case eSizeUnit.Bytes:
                    if (value == 0)
                        s1 = "0 byte";
                    else
                        s1 = value.ToString("#,# byte");
                    break;
                case eSizeUnit.MegaPixel:
                    if (value == 0)
                        s1 = "empty";
                    else
                        s1 = (value / (1024 * 1024f)).ToString("0.0 MPixel");
                    break;
            }


            return s1;
        }




        /// <summary>
        /// Zero is special-cased because the "#,#" format renders it as an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatInt1000(int value)
        {
            if (value == 0)
                return "0";
            else
                return value.ToString("#,#");
        }



        /// <summary>
        /// Fixed-width stamp from local time: year, month and day, an underscore, then hours,
        /// minutes and seconds, so the stamps sort chronologically as text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NowToString()
        {
            return System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DateToString(DateTime _date)
        {
            return _date.ToString("yyyyMMdd_HHmmss");
        }



        /// <summary>
        /// F5 rounds to five decimals with '.' as the separator whatever the device culture, so
        /// 12.3456789 gives "12.34568". FormatDouble5 below uses the current culture instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDouble5US(double d)
        {
            return (d).ToString("F5", ci_us);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatLatLon5US(Coordinate coo)
        {
            return FormatDouble5US(coo.Latitude) + "," + FormatDouble5US(coo.Longitude);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatLatLon1US(Coordinate coo)
        {
            return FormatDouble1US(coo.Latitude) + "," + FormatDouble1US(coo.Longitude);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDoubleUS(double d)
        {
            return d.ToString(ci_us);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDouble7US(double d)
        {
            return (d).ToString("F7", ci_us);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDouble1US(double d)
        {
            return (d).ToString("F1", ci_us);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDouble2US(double d)
        {
            return (d).ToString("F2", ci_us);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatDouble5(double d)
        {
            return (d).ToString("F5");
        }


        /// <summary>
        /// Parses with en-US date rules. Failure yields default(DateTime), which ToStringDatetime
        /// shows as an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime StringToDateTime(string val)
        {
            DateTime d;
            if (DateTime.TryParse(val, ci_us, System.Globalization.DateTimeStyles.None, out d))
                return d;

            return default(DateTime);
        }

        /// <summary>
        /// A failed parse leaves 0 in i, and any exception raised inside the block is swallowed.
        /// Callers therefore always get a number, and 0 when nothing usable is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int StringToInt(string val)
        {
            int i = 0;
            try
            {
                int.TryParse(HelperX.Filter_09(val), out i);
            }
            catch (Exception)
            { }
            return i;
        }



        /// <summary>
        /// Commas become dots before filtering, so "12,5" and "12.5" both read as 12.5 under en-US
        /// rules. A null string throws in Replace, and the catch turns that into 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double StringToDouble(string val)
        {
            double d = 0;
            try
            {
                double.TryParse(HelperX.Filter_digit(val.Replace(",", ".")), System.Globalization.NumberStyles.Any, ci_us, out d);
            }
            catch (Exception)
            { }
            return d;
        }

        /// <summary>
        /// Float version of StringToDouble, with the same comma handling and 0 on failure or null
        /// input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float StringToSingle(string val)
        {
            float f = 0;
            try
            {
                float.TryParse(HelperX.Filter_digit(val.Replace(",", ".")), System.Globalization.NumberStyles.Any, ci_us, out f);
            }
            catch (Exception)
            { }
            return f;
        }


        //
        // Angezeigter Maßstab wird auf bekannte Maßstabszahl gerundet
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double RoundScaleValue(double scalevalue)
        {
            // Returns the smallest table value that is not below the input: 3000 gives 5000 and
            // 0.02 gives 0.025. Inputs above 75,000,000 fall through to 0.
            foreach (var sv in _scaleValues)
            {
                if (sv >= scalevalue)
                    return sv;
            }
            return 0;
        }



        public enum eSizeUnit { Auto, Bytes, Kilobytes, Megabytes, Gigabytes, MegaPixel };
        public enum eLatLon { eLat, eLon, eLatLon, eRechts, eHoch };

        public enum eCoordinatesystem
        {
            DDDDD, DDMMM, DDMMSS, UTM, French, Metergrid, MGRS,
            CH1903, GaussKrueger3, AustriaM28, AustriaM31, AustriaM34,
            /// <summary>
            /// Alias with the same value as DDDDD.
            /// </summary>
            DecimalDegrees = DDDDD
        };


        /// <summary>
        /// Bit flags grouped by quantity; Init reads the distance, speed, altitude, course rounding
        /// and area groups.
        /// </summary>
        [Flags]
        public enum eUnits
        {
            DistKilometer = 1 << 1,
            DistMeter = 1 << 2,
            DistMiles = 1 << 3,
            DistNauticmiles = 1 << 4,

            SpeedKilometerHour = 1 << 5,
            SpeedMeterSecond = 1 << 6,
            SpeedMilesHour = 1 << 7,
            SpeedKnots = 1 << 8,

            AltMeter = 1 << 9,
            AltFeet = 1 << 10,

            CourseGeo = 1 << 11,
            CourseMag = 1 << 12,
            CourseRound0 = 1 << 13,
            CourseRound1 = 1 << 14,

            AreaSquareKilometer = 1 << 15,
            AreaSquareMeter = 1 << 16,
            AreaAr = 1 << 17,
            AreaHectar = 1 << 18,

            CoordinateWgs84 = 1 << 19,
            CoordinatePixel = 1 << 21,

            DistMilliMeter = 1 << 22,

            /// <summary>
            /// Each preset combines exactly one flag from every group Init reads, so Init's
            /// last-wins order never matters for them.
            /// </summary>
            Metric = DistKilometer | SpeedKilometerHour | AltMeter | CourseGeo | CourseRound0 | AreaHectar,
            Nautical = DistNauticmiles | SpeedKnots | AltFeet | CourseGeo | CourseRound0 | AreaHectar,
            English = DistMiles | SpeedMilesHour | AltFeet | CourseGeo | CourseRound0 | AreaHectar
        };

        /// <summary>
        /// Filled from the localized resources on the first ToStringAge or ToStringAge_old call and
        /// reused after that.
        /// </summary>
        private static string[] time_phrases;
        private static string[] time_phrases_one;
    }
}
