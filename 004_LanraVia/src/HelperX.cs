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
        public static bool IsFlagSet(this int value, int flag)
        {
            return (value & flag) == flag;
        }

        /// <summary>True when not all bits of flag are set in value.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFlagNotSet(int value, int flag)
        {
            return !IsFlagSet(value, flag);
        }

        /// <summary>Sets (set true) or clears the bits of flag in value.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FlagSet(ref int value, int flag, bool set)
        {
            value = set ? value | flag : value & ~flag;
        }

        /// <summary>Appends text to s, with sep between when s is not empty; empty text adds nothing.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddToString(ref string s, string sep, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            s = string.IsNullOrEmpty(s) ? text : s + sep + text;
        }

        /// <summary>Appends text as a new line of s.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddLine(ref string s, string text)
        {
            AddToString(ref s, Environment.NewLine, text);
        }

        /// <summary>The alpha part (0..255) of a colour 0xAARRGGBB.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Color2Alpha(this int color)
        {
            return (color >> 24) & 255;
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

        /// <summary>A colour as one int, 0xAARRGGBB.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Argb2Color(int a, int r, int g, int b)
        {
            return (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255);
        }

        /// <summary>An opaque colour as one int, 0xFFRRGGBB.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Rgb2Color(int r, int g, int b)
        {
            return Argb2Color(255, r, g, b);
        }

        public static int ColorBlue => Argb2Color(255, 0, 0, 255);
        public static int ColorGrey => Argb2Color(255, 128, 128, 128);

        /// <summary>The smaller of a and b, where 0 counts as no value: MinIfNotNull(0, 5) is 5.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double MinIfNotNull(double a, double b)
        {
            if (a == 0) return b;
            if (b == 0) return a;
            return Math.Min(a, b);
        }

        /// <summary>The smaller of a and b, where 0 counts as no value.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int MinIfNotNull(int a, int b)
        {
            if (a == 0) return b;
            if (b == 0) return a;
            return Math.Min(a, b);
        }

        /// <summary>True for an http(s) or ftp address.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWebFile(string address)
        {
            return address != null && (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                || address.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Reads an object from XML text (XmlSerializer); null and the exception on failure.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserialiseXmlString<T>(string xml, out Exception exception)
        {
            exception = null;
            try
            {
                using (var reader = new System.IO.StringReader(xml))
                    return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
            }
            catch (Exception ex)
            {
                exception = ex;
                return default(T);
            }
        }

        /// <summary>Writes an object as XML text (XmlSerializer); null and the exception on failure.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SerialiseXmlString<T>(T obj, out Exception exception)
        {
            exception = null;
            try
            {
                using (var writer = new System.IO.StringWriter())
                {
                    new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(writer, obj);
                    return writer.ToString();
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                return null;
            }
        }

        /// <summary>The program speaks German (resource language "de").</summary>
        public static bool IsGerman { [MethodImpl(MethodImplOptions.NoInlining)] get => LanraVia.Localization.LocalizedStrings.IsGerman; }

        /// <summary>Reads JSON text into an object (Json.NET); default(T) for empty text.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserialiseJsonString<T>(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json ?? "");

        /// <summary>The message of an exception for the user: with the messages of the inner exceptions when withinner,
        /// and the text addinfo in front when given.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateExeptionMessage(Exception ex, bool withinner = true, string addinfo = null)
        {
            string s = addinfo ?? "";
            for (var e = ex; e != null; e = withinner ? e.InnerException : null)
                AddToString(ref s, "\n", e.Message);
            return s;
        }

        /// <summary>An HTML link to url showing text (the url when text is null), opening a new window when newwindow;
        /// null when url is no web address.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string HtmlLink(string url, string text, bool newwindow = true)
        {
            if (string.IsNullOrEmpty(url) || !(url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("www.", StringComparison.OrdinalIgnoreCase)))
                return null;
            var href = url.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" + url : url;
            return string.Format("<a href=\"{0}\"{1}>{2}</a>", System.Net.WebUtility.HtmlEncode(href), newwindow ? " target=\"_blank\"" : "", text ?? System.Net.WebUtility.HtmlEncode(url));
        }
    }
}
