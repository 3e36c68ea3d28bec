/*
 * Converts geographic coordinates to and from text in one selectable notation: decimal degrees,
 * degrees with decimal minutes, degrees-minutes-seconds, UTM, or a metric grid projected through
 * Proj4. Init picks the notation and stores it in a shared static; ToStringCoo, ToStringLat and
 * ToStringLon format through it, while the static TryParse asks it first and then falls back to
 * four built-in notations in a fixed order. Every notation implements ICoordinatesystem, and every
 * parser reduces its text to a list of signed numbers through ParseNumbers, accepting the input
 * only when the count fits its own layout. Two static flags control padding and short output in
 * the three degree notations, and Init must run before the Lat/Lon helpers are called.
 */
using Proj4CSharp;
using LanraVia.Maps.Projection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Geo
{
    /// <summary>
    /// Acts purely as a static container: it has no instance state, and its nested notation classes
    /// read its static flags and call its helpers HemisLetter and ParseNumbers.
    /// </summary>
    public class Coordinatesystems
    {
        /// <summary>
        /// Notation chosen by Init; null until Init runs with a matched value, and an enum value
        /// with no case leaves the previous choice in place.
        /// </summary>
        private static ICoordinatesystem _current;
        /// <summary>
        /// Read by FormatDegree in all three degree notations; when true, and the short-form flag
        /// is false, degrees are zero-padded to two digits for latitude and three for longitude.
        /// Being static, it changes every instance at once.
        /// </summary>
        internal static bool Parent_Settings_FormatInternational;
        /// <summary>
        /// Takes precedence over the international flag in all three degree notations: fixed
        /// decimals are dropped, and DDMMM and DDMMSS omit a zero minutes or seconds part.
        /// </summary>
        internal static bool Parent_ShortForm;
        /// <summary>
        /// cc1 to cc4 are the fallback parsers of the static TryParse, created on first need and
        /// reused afterwards; cc4 is a UTM instance whose properties are overwritten by each parse.
        /// </summary>
        private static ICoordinatesystem cc1;
        private static ICoordinatesystem cc2;
        private static ICoordinatesystem cc3;
        private static ICoordinatesystem cc4;
        /// <summary>
        /// Fixed en-US culture for ParseAdd, so a token always reads '.' as the decimal point
        /// whatever the current culture; ParseNumbers has already turned every decimal comma into
        /// '.' by then.
        /// </summary>
        private static CultureInfo ci = new System.Globalization.CultureInfo("en-US");

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init(Units.eCoordinatesystem current_coordinatesystem)
        {
            // Each case builds a fresh instance; the degree notations and UTM get a null parent,
            // and the metric grids create their Proj4 projection in their constructors.
            switch (current_coordinatesystem)
            {
                case Units.eCoordinatesystem.DDDDD:
                    _current = new DDDDD(null);
                    break;
                case Units.eCoordinatesystem.DDMMM:
                    _current = new DDMMM(null);
                    break;
                case Units.eCoordinatesystem.DDMMSS:
                    _current = new DDMMSS(null);
                    break;
                case Units.eCoordinatesystem.UTM:
                    _current = new UTM(null);
                    break;
                case Units.eCoordinatesystem.CH1903:
                    _current = new CH1903();
                    break;
                case Units.eCoordinatesystem.GaussKrueger3:
                    _current = new GaussKrueger();
                    break;
                case Units.eCoordinatesystem.AustriaM28:
                    _current = new AustriaM28();
                    break;
                case Units.eCoordinatesystem.AustriaM31:
                    _current = new AustriaM31();
                    break;
                case Units.eCoordinatesystem.AustriaM34:
                    _current = new AustriaM34();
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringCoo(Coordinate coo)
        {
            // Pixel coordinates bypass the notation: Longitude is printed as x and Latitude as y,
            // each rounded to a whole number, so Longitude 12.6 and Latitude 40.2 give "x=13
            // y=40".
            if (coo.Unit == Units.eUnits.CoordinatePixel)
            {
                return string.Format("x={0} y={1}", coo.Longitude.ToString("0"), coo.Latitude.ToString("0"));
            }
            else if (_current != null)
            {
                // A single space separates the parts; with no notation chosen the result is empty
                // text.
                return _current.ToString1(coo, " ");
            }
            else
            {
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringLat(double lat)
        {
            // A tab is used because the formatted parts themselves contain spaces; the first tab
            // field is the latitude text for the degree notations, the zone for UTM, and the
            // prefix with x for a metric grid. _current is used without a null check, so Init must
            // have run.
            char trenner = Convert.ToChar(9);
            Coordinate coo = new Coordinate(lat, 0);
            string Text = _current.ToString1(coo, trenner.ToString());
            return Text.Split(trenner)[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringLon(double lon)
        {
            char trenner = Convert.ToChar(9);
            // The other component is zero and only one field of the result is kept; like
            // ToStringLat this needs _current to be set.
            Coordinate coo = new Coordinate(0, lon);
            string Text = _current.ToString1(coo, trenner.ToString());
            // Takes the second tab-separated field. For the degree formats this is the longitude
            // part; for UTM it is the N/S letter. For the metric grids it is the y value.
            return Text.Split(trenner)[1];
        }

        public static ICoordinatesystem Current
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _current;
            }
        }

        /// <summary>
        /// Chooses the letter from the sign alone: zero counts as Units.LetterN or Units.LetterO,
        /// so 0° latitude gets the north letter; any other eLatLon value yields an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string HemisLetter(double value, Units.eLatLon latorlon)
        {
            switch (latorlon)
            {
                case Units.eLatLon.eLat:
                    if (value < 0)
                    {
                        return Units.LetterS;
                    }
                    else
                    {
                        return Units.LetterN;
                    }
                case Units.eLatLon.eLon:
                    if (value < 0)
                    {
                        return Units.LetterW;
                    }
                    else
                    {
                        return Units.LetterO;
                    }
                default:
                    return "";
            }
        }

        /// <summary>
        /// Scans the text once and collects digit runs into numbers: '.' or ',' inside a run
        /// becomes a decimal point, '-' ends the current run and makes the next number negative,
        /// and any other character ends the run and resets the sign. "N 45° 12.5' E 7° 3.25'" gives
        /// [45, 12.5, 7, 3.25]; null or empty text gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<double> ParseNumbers(string value)
        {
            List<double> ParseNumbers = new List<double>();
            if (!string.IsNullOrEmpty(value))
            {
                string number = "";
                int plusminus = 1;
                // When the text holds both a '.' and a ',' (neither at index 0), the comma is
                // treated as a list separator and replaced by a space: "45.5,12.3" becomes "45.5
                // 12.3" and parses as [45.5, 12.3]. With commas alone, "45,5" stays one number,
                // 45.5.
                int dot = value.IndexOf(".");
                int comma = value.IndexOf(",");
                if (dot > 0 && comma > 0)
                {
                    value = value.Replace(",", " ");
                }
                string VAL = value.ToLower();
                for (int index = 0; index < VAL.Length; index++)
                {
                    char c = VAL[index];
                    switch (c)
                    {
                        case char c1 when '0' <= c1 && c1 <= '9':
                            number = number + c;
                            break;
                        case ',':
                        case '.':
                            // A separator before any digit is dropped, so ".5" reads as 5; a
                            // second separator in the same run is kept, and a run such as "1.2.3"
                            // then does not parse, so ParseAdd adds 0 for it.
                            if (!string.IsNullOrEmpty(number))
                            {
                                number = number + ".";
                            }
                            break;
                        case '-':
                            // A minus directly after digits ends that number and starts a negative
                            // one, so "10-5" gives [10, -5].
                            if (!string.IsNullOrEmpty(number))
                            {
                                ParseAdd(number, plusminus, ref ParseNumbers);
                                number = "";
                            }
                            plusminus = -1;
                            break;
                        // The sign is reset only when a pending run is closed here, so spaces or
                        // letters between '-' and its digits keep the minus: "- 5" gives [-5].
                        default:
                            if (!string.IsNullOrEmpty(number))
                            {
                                ParseAdd(number, plusminus, ref ParseNumbers);
                                plusminus = 1;
                                number = "";
                            }
                            break;
                    }
                }
                // Flushes the last run, which has no trailing separator to close it.
                if (!string.IsNullOrEmpty(number))
                {
                    ParseAdd(number, plusminus, ref ParseNumbers);
                }
            }
            return ParseNumbers;
        }

        /// <summary>
        /// Accepts text that holds exactly one number: "12.5 m" gives 12.5 and true, "1 2" gives
        /// false with number unchanged, and null or empty text counts as success with 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ParseSingleNumbers(string value, ref double number)
        {
            if (string.IsNullOrEmpty(value))
            {
                number = 0;
                return true;
            }
            List<double> ParseNumbers = Coordinatesystems.ParseNumbers(value);
            if (ParseNumbers.Count == 1)
            {
                number = ParseNumbers[0];
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Parses one run with the fixed en-US culture; a run that does not parse contributes 0
        /// with the pending sign applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ParseAdd(string s, int plusminus, ref List<double> ParseNumbers)
        {
            double number = 0;
            double.TryParse(s, NumberStyles.Any, ci, out number);
            number = number * plusminus;
            // 0 times -1 is negative zero, which compares equal to 0 and would fail the callers'
            // "< 0" tests, so it becomes a tiny negative value instead: "-0 30 12 0" in DDMMM
            // gives P[0] = -1e-11 and a latitude of -(1e-11 + 30/60), about -0.5.
            if (number == 0 & plusminus < 0)
            {
                number = -0.00000000001;
            }
            ParseNumbers.Add(number);
        }

        /// <summary>
        /// Resets coo to Coordinate.Empty, then asks the current notation, decimal degrees,
        /// degrees-minutes, degrees-minutes-seconds and UTM in that order and returns true at the
        /// first acceptance. Any exception from a parser or from Proj4 ends the search with false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryParse(string value, ref Coordinate coo)
        {
            try
            {
                coo = Coordinate.Empty;
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }
                // The current notation goes first, so a metric grid claims any two-number text:
                // "45.12 12.3" under CH1903 loses its dots and is projected as grid values 4512
                // and 123 instead of being read as degrees.
                if (_current != null && _current.TryParse(value, ref coo))
                {
                    return true;
                }
                // Each fallback parser is built lazily on first use and kept for later calls.
                if (cc1 == null)
                {
                    cc1 = new DDDDD(null);
                }
                if (cc1.TryParse(value, ref coo))
                {
                    return true;
                }
                if (cc2 == null)
                {
                    cc2 = new DDMMM(null);
                }
                if (cc2.TryParse(value, ref coo))
                {
                    return true;
                }
                if (cc3 == null)
                {
                    cc3 = new DDMMSS(null);
                }
                if (cc3.TryParse(value, ref coo))
                {
                    return true;
                }
                if (cc4 == null)
                {
                    cc4 = new UTM(null);
                }
                if (cc4.TryParse(value, ref coo))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Contract of every notation: ToString1 renders latitude and longitude joined by the given
        /// separator, TryParse fills coo and reports whether the text was accepted, Unit gives the
        /// unit of the notation's values, and GridSíze returns a fixed list of values per notation.
        /// </summary>
        public interface ICoordinatesystem
        {
            string ToString1(Coordinate coo, string trenner);

            string ToolTipCoordinate { get; }

            bool TryParse(string value, ref Coordinate coo);

            eUnit Unit { get; }

            List<double> GridSíze { get; }
        }

        public enum eUnit
        {
            Degree,
            Meter,
            Gon
        }

        /// <summary>
        /// Each fixed grid is a MeterProj4 configured by an EPSG code, a prefix written before
        /// formatted values and stripped again when parsing, a tooltip and a display name.
        /// </summary>
        internal class CH1903 : MeterProj4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CH1903() : base("EPSG:21781", "CH", "Swissgrid ch1903, rechts hoch in meter", "CH1903/LV03")
            {
            }
        }

        /// <summary>
        /// The prefix "GK3" contains a digit, which is why MeterProj4.TryParse must remove the
        /// prefix before extracting numbers.
        /// </summary>
        internal class GaussKrueger : MeterProj4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public GaussKrueger() : base("EPSG:31467", "GK3", "GK3, rechts hoch in meter", "Gauss Kruger 3 Deutschland")
            {
            }
        }

        /// <summary>
        /// Same pattern; without stripping, the digits of "M28" would count as an extra number and
        /// the text would be rejected.
        /// </summary>
        internal class AustriaM28 : MeterProj4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AustriaM28() : base("EPSG:31257", "M28", "M28, rechts hoch in meter", "BMN Austria M28")
            {
            }
        }

        internal class AustriaM31 : MeterProj4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AustriaM31() : base("EPSG:31258", "M31", "M31, rechts hoch in meter", "BMN Austria M31")
            {
            }
        }

        internal class AustriaM34 : MeterProj4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AustriaM34() : base("EPSG:31259", "M34", "M34, rechts hoch in meter", "BMN Austria M34")
            {
            }
        }

        /// <summary>
        /// Wraps a MeterProj4 for an EPSG number given as text, so "31467" becomes "EPSG:31467";
        /// formatting, parsing, tooltip and unit are delegated, with the prefix "epsg", and only
        /// GridSíze is its own.
        /// </summary>
        internal class GenericEPSG : ICoordinatesystem
        {
            private ICoordinatesystem _cs;

            /// <summary>
            /// Single-value list returned as GridSíze in place of the metric list of the wrapped
            /// MeterProj4.
            /// </summary>
            private readonly List<double> cgi = new List<double> { 1 };

            [MethodImpl(MethodImplOptions.NoInlining)]
            public GenericEPSG(string epsgnumber)
            {
                string t = "EPSG:" + epsgnumber;
                // The Proj4CSharp factory is consulted only for the projection's first name, used
                // as display name and null when none is listed; the wrapped MeterProj4 builds its
                // own projection from the same string.
                IProjection proj = Proj4CSharp.Proj4CSharp.ProjectionFactoryFromName(t);
                _cs = new MeterProj4(t, "epsg", t + " , rechts hoch in meter", proj.Names.FirstOrDefault());
            }

            public string ToolTipCoordinate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _cs.ToolTipCoordinate;
                }
            }

            public eUnit Unit
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _cs.Unit;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToString1(Coordinate coo, string trenner)
            {
                return _cs.ToString1(coo, trenner);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryParse(string value, ref Coordinate coo)
            {
                return _cs.TryParse(value, ref coo);
            }

            public List<double> GridSíze
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return cgi;
                }
            }
        }

        /// <summary>
        /// Formats and parses a metric grid through a Proj4 projection created from the
        /// constructor's parameter string, with the prefix leading the text and values in meters.
        /// </summary>
        internal class MeterProj4 : ICoordinatesystem
        {
            private Proj4 _proj;
            private string _prefix;
            private string _name;

            public MeterProj4(string proj4params, string prefix, string tooltip, string name)
            {
                // The projection is created once per instance and reused by every ToString1 and
                // TryParse call.
                _proj = Proj4.CreateProj4(proj4params);
                _prefix = prefix;
                _name = name;
                ToolTipCoordinate = tooltip;
            }

            public string ToolTipCoordinate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

            public eUnit Unit
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return eUnit.Meter;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return _name;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToString1(Coordinate coo, string trenner)
            {
                double x, y;
                _proj.LatLon2XY(coo.Latitude, coo.Longitude, out x, out y);
                // x and y are rounded to whole meters with the current culture's group separator:
                // x 600000, y 200000, prefix "CH" and separator " " give "CH 600,000 200,000" in
                // en-US. Trim drops the leading space when the prefix is empty, and under "#,#" a
                // value of exactly 0 renders as empty text.
                return string.Format("{0} {1}{3}{2}", _prefix, x.ToString("#,#"), y.ToString("#,#"), trenner).Trim();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryParse(string value, ref Coordinate coo)
            {
                // Both '.' and ',' are deleted so that group separators from any culture vanish:
                // "CH 600,000 200,000" becomes "CH 600000 200000", whereas left in place
                // ParseNumbers would read "600,000" as 600. Input is therefore taken in whole
                // meters, since a decimal point would join the fraction digits to the integer.
                value = value.Replace(".", "");
                value = value.Replace(",", "");
                // The prefix is removed with a case-sensitive match, and before ParseNumbers runs,
                // because prefixes such as "GK3" or "M28" contain digits.
                value = value.Replace(_prefix, "");
                value = value.Trim();
                List<double> p = Coordinatesystems.ParseNumbers(value);
                // Exactly two numbers are taken as x then y and projected back; coo is updated
                // field by field, so it must already refer to an object, as the static TryParse
                // ensures.
                if (p.Count == 2)
                {
                    Coordinate k = _proj.XY2LatLon(p[0], p[1]);
                    coo.Latitude = k.Latitude;
                    coo.Longitude = k.Longitude;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Metric values in meters from 100 to 5,000,000, the same values as the UTM list.
            /// </summary>
            private readonly List<double> cgk = new List<double> { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000 };

            public List<double> GridSíze
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return cgk;
                }
            }
        }
        /// <summary>
        /// Decimal-degree notation: per axis a hemisphere letter and the unsigned value, with five
        /// decimals unless the short form is on.
        /// </summary>
        internal class DDDDD : ICoordinatesystem
        {
            private Units Parent;

            /// <summary>
            /// Fifteen values in degrees, from 0.001 up to 45.
            /// </summary>
            private readonly List<double> cga = new List<double> { 0.001, 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 45 };

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DDDDD(Units _parent)
            {
                Parent = _parent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return Units.eCoordinatesystem.DDDDD.ToString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private string FormatDegree(double value, Units.eLatLon IsLatOrLon)
            {
                // HelperX.Fix180 adjusts value before both the hemisphere letter and the magnitude
                // are taken from it; the other two degree notations do not call it.
                HelperX.Fix180(ref value);
                double absDegree = Math.Abs(value);
                string format = null;
                // An empty format string means general format, so the short form prints 45.12
                // rather than 45.12000; otherwise "00.00000" prints 7.5 as 07.50000, "000.00000"
                // prints it as 007.50000, and "0.00000" as 7.50000. The current culture supplies
                // the decimal separator.
                if (Parent_ShortForm)
                {
                    format = "";
                }
                else if (Parent_Settings_FormatInternational == true && IsLatOrLon == Units.eLatLon.eLat)
                {
                    format = "00.00000";
                }
                else if (Parent_Settings_FormatInternational == true && IsLatOrLon == Units.eLatLon.eLon)
                {
                    format = "000.00000";
                }
                else
                {
                    format = "0.00000";
                }
                // The sign appears only as the hemisphere letter; the magnitude is printed
                // unsigned, followed by Units.Degree.
                return HemisLetter(value, IsLatOrLon) + " " + absDegree.ToString(format) + Units.Degree;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryParse(string value, ref Coordinate coo)
            {
                // Exactly two numbers are required. A negative value, an "s" anywhere in the text
                // (latitude) or a "w" anywhere (longitude) makes that axis negative, so "S12.55
                // E12.4°" gives -12.55 and 12.4. True only when HelperX.IsBetween accepts both
                // values against ±90 and ±180.
                List<double> p = Coordinatesystems.ParseNumbers(value);
                if (p.Count == 2)
                {
                    coo.Latitude = Math.Abs(p[0]);
                    coo.Longitude = Math.Abs(p[1]);
                    if (p[0] < 0 || value.ContainsCaseInvariant("s"))
                    {
                        coo.Latitude = -coo.Latitude;
                    }
                    if (p[1] < 0 || value.ContainsCaseInvariant("w"))
                    {
                        coo.Longitude = -coo.Longitude;
                    }
                    return HelperX.IsBetween(coo.Latitude, -90, 90) & HelperX.IsBetween(coo.Longitude, -180, 180);
                }
                else
                {
                    return false;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToString1(Coordinate coo, string trenner)
            {
                // A null coordinate gives empty text instead of failing inside FormatDegree.
                if (coo is null)
                {
                    return string.Empty;
                }
                return FormatDegree(coo.Latitude, Units.eLatLon.eLat) + trenner + FormatDegree(coo.Longitude, Units.eLatLon.eLon);
            }
            public List<double> GridSíze
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return cga;
                }
            }

            public eUnit Unit
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return eUnit.Degree;
                }
            }

            public string ToolTipCoordinate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return "DD.DDDDDD, sample: 45.12 12.3 or -45.4 12.4 or S12.55 E12.4°";
                }
            }
        }

        /// <summary>
        /// Degrees with decimal minutes: per axis a hemisphere letter, whole degrees and minutes to
        /// three decimals, parsed back from four numbers.
        /// </summary>
        internal class DDMMM : ICoordinatesystem
        {
            private Units Parent;

            /// <summary>
            /// Same fifteen slots as the decimal-degree list; it keeps 0.005, 0.05, 0.5 and the
            /// values from 1 upward and holds 0 in the other six slots.
            /// </summary>
            private readonly List<double> cgb = new List<double> { 0, 0, 0.005, 0, 0, 0.05, 0, 0, 0.5, 1, 2, 5, 10, 20, 45 };

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DDMMM(Units _parent)
            {
                Parent = _parent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return Units.eCoordinatesystem.DDMMM.ToString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private string FormatDegree(double value, Units.eLatLon IsLatOrLon)
            {
                string txt = null;
                double absDegree = Math.Abs(value);
                double min = 0;
                string format1 = null;
                string format2 = null;
                // Minutes are rounded to three decimals first, so a value just below the next
                // degree can round to 60, which the carry turns into the next degree: 45.9999999
                // gives 59.999994, rounded 60.000, printed as 46 degrees and 0.000 minutes.
                min = Math.Round((absDegree - Math.Floor(absDegree)) * 60, 3);
                if (min >= 60)
                {
                    min = 0;
                    absDegree += 1;
                }
                // The short form prints degrees plain and minutes in general format; the
                // international flag pads degrees to two digits for latitude or three for
                // longitude and minutes to two, so longitude 7.5 prints as 007 and 30.000.
                if (Parent_ShortForm)
                {
                    format1 = "0";
                    format2 = "";
                }
                else if (Parent_Settings_FormatInternational == true && IsLatOrLon == Units.eLatLon.eLat)
                {
                    format1 = "00";
                    format2 = "00.000";
                }
                else if (Parent_Settings_FormatInternational == true && IsLatOrLon == Units.eLatLon.eLon)
                {
                    format1 = "000";
                    format2 = "00.000";
                }
                else
                {
                    format1 = "0";
                    format2 = "0.000";
                }
                txt = HemisLetter(value, IsLatOrLon) + " " + Math.Floor(absDegree).ToString(format1) + Units.Degree;
                // The minutes part is dropped only in short form and only when the rounded minutes
                // are 0, so 45.0 in short form prints just the letter, 45 and Units.Degree.
                if (min > 0 | !Parent_ShortForm)
                {
                    txt = txt + " " + min.ToString(format2) + "'";
                }
                return txt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryParse(string value, ref Coordinate coo)
            {
                // Exactly four numbers, degrees and minutes for latitude then for longitude, with
                // the sign rules of decimal degrees: "S12 4.55 E12° 4.4" gives [12, 4.55, 12,
                // 4.4], so latitude -(12 + 4.55/60) ≈ -12.07583 and longitude 12 + 4.4/60 ≈
                // 12.07333.
                List<double> P = Coordinatesystems.ParseNumbers(value);
                if (P.Count == 4)
                {
                    coo.Latitude = Math.Abs(P[0]) + P[1] / 60;
                    coo.Longitude = Math.Abs(P[2]) + P[3] / 60;
                    if ((P[0] < 0 || value.ContainsCaseInvariant("s")))
                    {
                        coo.Latitude = -coo.Latitude;
                    }
                    if ((P[2] < 0 || value.ContainsCaseInvariant("w")))
                    {
                        coo.Longitude = -coo.Longitude;
                    }
                    return HelperX.IsBetween(coo.Latitude, -90, 90) & HelperX.IsBetween(coo.Longitude, -180, 180);
                }
                else
                {
                    return false;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToString1(Coordinate coo, string trenner)
            {
                return FormatDegree(coo.Latitude, Units.eLatLon.eLat) + trenner + FormatDegree(coo.Longitude, Units.eLatLon.eLon);
            }
            public List<double> GridSíze
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return cgb;
                }
            }

            public eUnit Unit
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return eUnit.Degree;
                }
            }

            public string ToolTipCoordinate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return "DD MM.MMM, sample: 45 1.12 12 2.3 or -45 2.4 12 4.4' or S12 4.55 E12° 4.4";
                }
            }
        }

        /// <summary>
        /// Degrees, whole minutes and seconds to one decimal per axis, parsed back from six
        /// numbers.
        /// </summary>
        internal class DDMMSS : ICoordinatesystem
        {
            private Units Parent;

            /// <summary>
            /// Eighteen values, ten of them 0, unlike the fifteen entries of the other two degree
            /// lists.
            /// </summary>
            private readonly List<double> cgc = new List<double> { 0, 0, 0, 0, 0, 0, 0, 0, 0.05, 0, 0, 0.5, 1, 2, 5, 10, 20, 45 };

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal DDMMSS(Units _parent)
            {
                Parent = _parent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return Units.eCoordinatesystem.DDMMSS.ToString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private string FormatDegree(double value, Units.eLatLon IsLatOrLon)
            {
                string txt = null;
                double absDegree = Math.Abs(value);
                double min = 0;
                double sec = 0;
                string format1 = null;
                string format2 = null;
                string format3 = null;
                // Minutes stay unrounded so their fraction yields the seconds; only seconds are
                // rounded, and a seconds value that rounds to 60 carries into minutes and then
                // into degrees. 10.9999999 gives minutes 59.999994 and seconds 59.99964, rounded
                // 60.0; minutes become 60.999994 and carry, printing 11, 0 and 0.0.
                min = (absDegree - Math.Floor(absDegree)) * 60;
                if (min >= 60)
                {
                    min = 0;
                    absDegree += 1;
                }
                sec = Math.Round((min - Math.Floor(min)) * 60, 1);
                if (sec >= 60)
                {
                    sec = 0;
                    min += 1;
                }
                if (min >= 60)
                {
                    min = 0;
                    absDegree += 1;
                }
                // The short form omits a zero minutes part and, inside it, a zero seconds part;
                // the international flag pads degrees to two or three digits, minutes to two and
                // seconds to "00.0".
                if (Parent_ShortForm)
                {
                    format1 = "0";
                    format2 = "0";
                    format3 = "";
                }
                else if (Parent_Settings_FormatInternational == true && IsLatOrLon == Units.eLatLon.eLat)
                {
                    format1 = "00";
                    format2 = "00";
                    format3 = "00.0";
                }
                else if (Parent_Settings_FormatInternational == true && IsLatOrLon == Units.eLatLon.eLon)
                {
                    format1 = "000";
                    format2 = "00";
                    format3 = "00.0";
                }
                else
                {
                    format1 = "0";
                    format2 = "0";
                    format3 = "0.0";
                }
                txt = HemisLetter(value, IsLatOrLon) + " " + Math.Floor(absDegree).ToString(format1) + Units.Degree;
                if (min > 0 | !Parent_ShortForm)
                {
                    txt = txt + " " + Math.Floor(min).ToString(format2) + "'";
                    if (sec > 0 | !Parent_ShortForm)
                    {
                        txt = txt + " " + sec.ToString(format3) + "\"";
                    }
                }
                return txt;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryParse(string value, ref Coordinate coo)
            {
                // Exactly six numbers are required. "S12 10 4.55, E12°12'4.4\"" holds both '.' and
                // ',', so the comma becomes a space and the list is [12, 10, 4.55, 12, 12, 4.4]:
                // latitude -(12 + 10/60 + 4.55/3600) ≈ -12.16793, longitude 12 + 12/60 + 4.4/3600
                // ≈ 12.20122.
                List<double> P = Coordinatesystems.ParseNumbers(value);
                if (P.Count == 6)
                {
                    coo.Latitude = Math.Abs(P[0]) + P[1] / 60 + P[2] / 3600;
                    coo.Longitude = Math.Abs(P[3]) + P[4] / 60 + P[5] / 3600;
                    if ((P[0] < 0 || value.ContainsCaseInvariant("s")))
                    {
                        coo.Latitude = -coo.Latitude;
                    }
                    if ((P[3] < 0 || value.ContainsCaseInvariant("w")))
                    {
                        coo.Longitude = -coo.Longitude;
                    }
                    return HelperX.IsBetween(coo.Latitude, -90, 90) & HelperX.IsBetween(coo.Longitude, -180, 180);
                }
                else
                {
                    return false;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToString1(Coordinate coo, string trenner)
            {
                return FormatDegree(coo.Latitude, Units.eLatLon.eLat) + trenner + FormatDegree(coo.Longitude, Units.eLatLon.eLon);
            }
            public List<double> GridSíze
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return cgc;
                }
            }

            public eUnit Unit
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return eUnit.Degree;
                }
            }

            public string ToolTipCoordinate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return "DD MM SS.S, sample: 45 3 1 12 4 2.3 or -45 4 2.4 12 10 4.4' or S12 10 4.55, E12°12'4.4\"";
                }
            }
        }

        /// <summary>
        /// UTM notation on the WGS84 ellipsoid: zone, S or N, easting and northing in meters.
        /// Northing, Easting, Zone and Southern hold the last conversion and are overwritten by
        /// each ToString1 and TryParse call on the instance.
        /// </summary>
        internal class UTM : ICoordinatesystem
        {
            private double _northing;
            public double Northing
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _northing;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _northing = value;
                }
            }

            private double _easting;
            public double Easting
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _easting;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _easting = value;
                }
            }

            private int _zone;
            public int Zone
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _zone;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _zone = value;
                }
            }

            private bool _southern;
            public bool Southern
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return _southern;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    _southern = value;
                }
            }

            private Units _parent;

            private readonly List<double> cgh = new List<double> { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000 };

            [MethodImpl(MethodImplOptions.NoInlining)]
            public UTM(Units parent)
            {
                _parent = parent;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return Units.eCoordinatesystem.UTM.ToString();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool TryParse(string value, ref Coordinate coo)
            {
                // Group separators written by ToString1 are removed first, so "32 N 300,000
                // 5,000,000" yields three numbers; as with the metric grids, a decimal point would
                // merge the fraction into the integer.
                value = value.Replace(".", "");
                value = value.Replace(",", "");

                List<double> P = Coordinatesystems.ParseNumbers(value);
                if (P.Count == 3)
                {
                    // Order is zone, easting, northing, accepted only when HelperX.IsBetween keeps
                    // the zone within 1 to 60, easting within 0 to 1,000,000 and northing within 0
                    // to 10,000,000. The properties are set before the conversion because
                    // UTM2Latlon reads them.
                    if (HelperX.IsBetween(P[2], 0, 10000000) & HelperX.IsBetween(P[1], 0, 1000000) & (HelperX.IsBetween(P[0], 1, 60)))
                    {
                        Northing = P[2];
                        Easting = P[1];
                        Zone = (int)P[0];
                        // Southern only when a lone "s" stands between spaces, as in "32 S 300000
                        // 5000000"; "32S ..." or an S between tabs counts as northern.
                        Southern = value.ToLower().Contains(" s ");
                        coo = UTM2Latlon();
                        return true;
                    }
                }

                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Coordinate UTM2Latlon()
            {
                // A new Proj4 projection is built for each conversion from zone and hemisphere,
                // with "+south" added for the southern hemisphere.
                Proj4 pp = Proj4.CreateProj4(string.Format("+proj=utm +ellps=WGS84 +zone={0} {1}", Zone.ToString(), Southern == true ? "+south" : ""));
                return pp.XY2LatLon(Easting, Northing);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void LatLon2UTM(Coordinate wgs84coo)
            {
                // Longitude is wrapped by at most one full turn, and the result is written into
                // the passed coordinate itself.
                if (wgs84coo.Longitude < -180.0)
                    wgs84coo.Longitude += 360.0;
                if (wgs84coo.Longitude > 180.0)
                    wgs84coo.Longitude -= 360.0;
                // Zone is the 6-degree band counted from 180 degrees west: longitude 9.0 gives
                // floor(189/6) + 1 = 32, and -180 gives 1. Only negative latitude sets Southern,
                // so the equator counts as northern.
                Zone = (int)(Math.Floor((wgs84coo.Longitude + 180.0f) / 6.0f) + 1.0f);
                Southern = wgs84coo.Latitude < 0;
                double x, y;
                Proj4 pp = Proj4.CreateProj4(string.Format("+proj=utm +ellps=WGS84 +zone={0} {1}", Zone.ToString(), Southern == true ? "+south" : ""));
                pp.LatLon2XY(wgs84coo.Latitude, wgs84coo.Longitude, out x, out y);
                Easting = x;
                Northing = y;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToString1(Coordinate coo, string trenner)
            {
                LatLon2UTM(coo);
                // Zone with two digits, the S or N letter, easting, then two separators before
                // northing, grouped with the current culture: zone 32, easting 300000, northing
                // 5000000 and separator " " give "32 N 300,000  5,000,000" in en-US. Split on a
                // tab, this gives zone, letter, easting, an empty field and northing.
                return Zone.ToString("00") + trenner + (Southern == true ? "S" : "N") + trenner + Easting.ToString("0,0") + trenner + trenner + Northing.ToString("0,0");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void UTM2LatLon(ref Coordinate coo)
            {
            }
            public List<double> GridSíze
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return cgh;
                }
            }

            public eUnit Unit
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return eUnit.Meter;
                }
            }

            public string ToolTipCoordinate
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return "UTM, Zone N/S Easting Northing, sample:32 N 300000 5000000";
                }
            }
        }
    }
}
