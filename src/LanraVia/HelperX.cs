using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using LanraVia.Geo;

namespace LanraVia
{
    /// <summary>
    /// Small helpers used all over the program: ranges, angles, flags, number filters, dates.
    /// </summary>
    public static class HelperX
    {
        /// <summary>The assembly's version, e.g. "1.2.3.4".</summary>
        public static string GetAssemblyVersion(Assembly assembly) => assembly.GetName().Version?.ToString();

        /// <summary>Limits value to min..max.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Clip(ref double value, double min, double max)
        {
            if (value < min) value = min;
            if (value > max) value = max;
        }

        /// <summary>Limits value to min..max.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Clip(ref int value, int min, int max)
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
        public static bool IsFlagNotSet(this int value, int flag)
        {
            return !IsFlagSet(value, flag);
        }

        /// <summary>Sets (set true) or clears the bits of flag in value.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FlagSet(ref int value, int flag, bool set)
        {
            value = set ? value | flag : value & ~flag;
        }

        /// <summary>The value of the list closest to value; zeros in the list (unused places) are skipped.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ArrayGetClosest(System.Collections.Generic.List<double> list, double value)
        {
            double best = 0;
            foreach (var v in list)
                if (v != 0 && (best == 0 || Math.Abs(v - value) < Math.Abs(best - value)))
                    best = v;
            return best;
        }

        /// <summary>Appends text to s, with sep between when s is not empty; empty text adds nothing.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddToString(ref string s, string sep, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            s = string.IsNullOrEmpty(s) ? text : s + sep + text;
        }

        /// <summary>The message of an exception and of each exception inside it, one per line.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateExeptionMessage(Exception ex)
        {
            var s = "";
            for (var e = ex; e != null; e = e.InnerException)
                AddLine(ref s, e.Message);
            return s;
        }

        /// <summary>Now as text for a file name (yyyyMMdd_HHmmss).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NowToString()
        {
            return Units.NowToString();
        }

        /// <summary>The text of a resource embedded in the assembly (UTF-8), by its manifest name.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadTextFromResource(string resourcename, Assembly assembly)
        {
            using (var stream = assembly.GetManifestResourceStream(resourcename) ?? throw new System.IO.FileNotFoundException("Resource not found: " + resourcename))
            using (var reader = new System.IO.StreamReader(stream))
                return reader.ReadToEnd();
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

        /// <summary>
        /// A colour from hue (degrees, 0 red, 120 green, 240 blue), saturation, brightness and alpha, each of the last
        /// three as a share 0..1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Hsb2Color(float hue, int saturation, int brightness, int alpha)
        {
            double h = ((hue % 360) + 360) % 360 / 60.0;
            double c = brightness * saturation;
            double x = c * (1 - Math.Abs(h % 2 - 1));
            double m = brightness - c;
            double r = 0, g = 0, b = 0;
            switch ((int)h)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                default: r = c; b = x; break;
            }
            return Argb2Color((int)Math.Round(alpha * 255.0), (int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255));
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
        public static T DeserialiseXmlString<T>(this string xml, out Exception exception)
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

        /// <summary>The exception's message; full: with the inner exceptions' messages (and the stack when full), text in front.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateExeptionMessage(Exception ex, bool full = true, string text = null)
        {
            var msg = string.IsNullOrEmpty(text) ? "" : text + ": ";
            msg += ex?.Message;
            if (full)
            {
                for (var inner = ex?.InnerException; inner != null; inner = inner.InnerException)
                    msg += "\n" + inner.Message;
                if (ex?.StackTrace != null)
                    msg += "\n" + ex.StackTrace;
            }
            return msg;
        }

        /// <summary>An OLE automation date (days since 30.12.1899) as DateTime; out-of-range values give DateTime.MinValue.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime FromOADate(double oadate)
        {
            try { return DateTime.FromOADate(oadate); }
            catch (ArgumentException) { return DateTime.MinValue; }
        }

        /// <summary>An object as JSON; withtypes: objects behind interface/base-class members carry their type ($type).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SerialiseJsonString(object obj, bool withtypes = false)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj, new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = withtypes ? Newtonsoft.Json.TypeNameHandling.Auto : Newtonsoft.Json.TypeNameHandling.None,
                ContractResolver = withtypes ? new StoredDataResolver() : null,
            });
        }

        /// <summary>Writes only the properties that can be read back (with a setter): the stored data of marks, not
        /// their computed views (Clone, BoundingBox, ...).</summary>
        class StoredDataResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override System.Collections.Generic.IList<Newtonsoft.Json.Serialization.JsonProperty> CreateProperties(Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
            {
                return base.CreateProperties(type, memberSerialization).Where(p => p.Writable).ToList();
            }
        }

        /// <summary>Reads an object from JSON (types given by $type are honoured).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserialiseJsonString<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json, new Newtonsoft.Json.JsonSerializerSettings { TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto });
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

        /// <summary>True when the program's language is German.</summary>
        public static bool IsGerman => LanraVia.Localization.LocalizedStrings.IsGerman;

        /// <summary>The program's version: the version of its assembly.</summary>
        public static string AppVersion => typeof(HelperX).Assembly.GetName().Version?.ToString();

        public static int ColorBlack => Argb2Color(255, 0, 0, 0);

        /// <summary>Clears the flag bits in value.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FlagClear(ref int value, int flag)
        {
            value &= ~flag;
        }

        /// <summary>Writes an object as JSON in UTF-8 bytes (byte arrays inside become base64 strings).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] SerialiseJsonBinary(object obj)
        {
            return System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(obj));
        }

        /// <summary>Reads an object from JSON in UTF-8 bytes; null bytes give the default.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T DeserialiseJsonBinary<T>(byte[] json)
        {
            if (json == null)
                return default(T);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(json));
        }

        /// <summary>The bytes of an embedded resource of the assembly (null: the program's own); null when there is none.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ReadImageFromResource(string name, System.Reflection.Assembly assembly)
        {
            if (name == null)
                return null;
            using (var stream = (assembly ?? typeof(HelperX).Assembly).GetManifestResourceStream(name))
            {
                if (stream == null)
                    return null;
                using (var ms = new System.IO.MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }
    }
}
