/*
 * Collects extension helpers used across the program: file extension and age checks, string
 * shortening, case-insensitive comparisons, wildcard matching, HTML wrapping, UTF-8 and Base64
 * conversions, byte pattern search and enum flag arithmetic. The methods stand alone except where
 * they chain: Like builds its regex through WildCardToRegular, and ToHtml tests its input with
 * IsHtml first. Many string helpers treat null or empty input as a case of their own, returning an
 * empty string, false or the input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Runtime.CompilerServices;
using System.IO;

namespace LanraVia
{
    public static class Extensions
    {
        /// <summary>The search pattern of the program's database files.</summary>
        public const string ExtList = "*." + WellKnownExtensions.DatabaseExtension;

        /// <summary>
        /// Gives the lowercased extension with its leading dot, e.g. "Route.GPX" gives ".gpx"; a
        /// name without an extension gives an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Extension(this string file) { return Path.GetExtension(file).ToLower(); }
        /// <summary>True when the file is of one of the kinds (Files.Filetypes).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool MatchContent(this string file, Files.Subtype subtype) { return Files.Filetypes.MatchContent(file, subtype); }
        /// <summary>The rest of the stream as text (UTF-8, or the encoding its byte order mark names).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadStringStream(this Stream stream) { using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true)) return reader.ReadToEnd(); }
        /// <summary>
        /// True while less than timespan has passed since localtime: saved at 10:00, now 10:20,
        /// span 30 minutes gives 20 &lt; 30, true; a difference exactly equal to the span gives
        /// false, and a time in the future counts as new for any positive span.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NotOlderThen(this DateTime localtime, TimeSpan timespan)
        { return (DateTime.Now - localtime) < timespan; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TrimNewline(this string value)
        {
            // Null and empty both become an empty string.
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            // Removes every CR and LF wherever it stands, not just at the ends, so "a\r\nb"
            // becomes "ab"; Trim then drops outer whitespace.
            return value.Replace("\r", "").Replace("\n", "").Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Ellipse(this string value, int maxChars = 40, bool remove_htmltags = false, bool oneline = true)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            string result = "";
            // Line breaks turn into ", " before tags are stripped and before the length is
            // measured, so the limit counts the replacements.
            if (oneline)
                value = value.Replace("\n", ", ");
            // The lazy pattern removes each tag on its own; a greedy one would erase everything
            // from the first < to the last >.
            if (remove_htmltags)
                value = Regex.Replace(value, @"<.*?>", string.Empty);
            // And truncated
            result = value.Length <= maxChars ? value : value.Substring(0, maxChars) + " ...";
            
            // Cut off the OSM marker and everything after it
            if (result.Contains(" OSM "))
            {
              // Runs after truncation, so a marker lying past maxChars is already gone, and a cut
              // here also drops the " ..." suffix. Example: "Inn OSM node" yields "Inn".
              var i = result.IndexOf(" OSM ");
              result = result.Substring(0, i);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Ellipse2(this string value, int maxChars)
        {
            string result = value;
            // Only the truncation step of Ellipse: null and empty come back unchanged (null stays
            // null), and a 50-character value with maxChars 40 gives 40 characters plus " ...", 44
            // in all.
            if (!string.IsNullOrEmpty(value)) { result = value.Length <= maxChars ? value : value.Substring(0, maxChars) + " ..."; }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEmptyOrZero(this double[] array)
        {
            // Null and zero-length arrays count as empty.
            if (array == null || array.Length == 0)
                return true;
            foreach (var v in array)
            {
                // Any nonzero entry ends the scan; NaN compares unequal to 0, so it counts as
                // nonzero, while -0.0 counts as zero.
                if (v != 0)
                    return false;
            }
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<int> PatternAt(this byte[] source, byte[] pattern)
        {
            // Yields every start index, overlapping ones included: source {1,1,1} with pattern
            // {1,1} gives 0 and 1. Near the end Take returns fewer bytes than the pattern, so no
            // partial match is reported. The search runs lazily, only as the result is enumerated.
            for (var i = 0; i < source.Length; i++)
            {
                if (source.Skip(i).Take(pattern.Length).SequenceEqual(pattern)) { yield return i; }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string WildCardToRegular(string value)
        {
            // Escape turns ? and * into \? and \*, which are then swapped for the one-character
            // and any-length regex parts; the anchors force a whole-string match, so "*.gpx"
            // becomes ^.*\.gpx$.
            return "^" + Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Like(this string source, string pattern)
        {
            // The match is case-sensitive and must cover the whole source:
            // "Track.GPX".Like("*.gpx") is false.
            string p = WildCardToRegular(pattern);
            return Regex.IsMatch(source, p);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ContainsCaseInvariant(this string source, string toCheck)
        {
            // False for a null source or a null or empty toCheck; otherwise a current-culture
            // search that ignores case.
            return (((source != null) 
                && !string.IsNullOrEmpty(toCheck)) 
                && (source.IndexOf(toCheck, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int IndexOfCaseInvariant(this string source, string toCheck)
        {
            // Unlike its neighbours this has no guards: it gives -1 when toCheck is absent, and an
            // empty toCheck yields 0.
            return source.IndexOf(toCheck, StringComparison.CurrentCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool EndsWithCaseInvariant(this string source, string toCheck)
        {
            // Same guards as ContainsCaseInvariant, applied to the end of the string.
            return (((source != null) 
                && !string.IsNullOrEmpty(toCheck)) 
                && source.EndsWith(toCheck, StringComparison.CurrentCultureIgnoreCase));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool StartsWithCaseInvariant(this string source, string toCheck)
        {
            return (((source != null) 
                && !string.IsNullOrEmpty(toCheck)) 
                && source.StartsWith(toCheck, StringComparison.CurrentCultureIgnoreCase));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool EqualCaseInvariant(this string source, string toCheck)
        {
            // Because an empty toCheck is rejected, "".EqualCaseInvariant("") is false, while
            // "ABC".EqualCaseInvariant("abc") is true.
            return (((source != null) 
                && !string.IsNullOrEmpty(toCheck)) 
                && source.Equals(toCheck, StringComparison.CurrentCultureIgnoreCase));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWebUrl(this string source)
        {
            // Only the prefix is checked, so text beginning "https" or "httpx" passes alike.
            return (source != null) && source.StartsWith("http", StringComparison.CurrentCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsHtml(this string source)
        {
            // A rough test: text that holds <, > and / anywhere counts, so "a < b / c > d" is
            // taken as HTML.
            return ((source != null) && (source.Contains("<") && source.Contains(">") && source.Contains("/")));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToHtml(this string source)
        {
            if (IsHtml(source))
                return source;
            // Only the platform's Environment.NewLine sequence becomes <br>, so on Windows a lone
            // \n stays as it is; text already taken as HTML is returned untouched.
            return "<html>\n" + source.Trim().Replace(Environment.NewLine, "<br>\n") +"\n</html>"; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ToByteArray(this string source)
        {
            var encoding = new System.Text.UTF8Encoding();
            // UTF8Encoding.GetBytes writes no byte order mark; ByteArrayToString below reads the
            // same encoding back.
            return encoding.GetBytes(source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ByteArrayToString(this byte[] bytes)
        {
            return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToProperCase(this string word, bool restlowercase = true)
        {
            if (string.IsNullOrEmpty(word))
                return word;
            // Upper-cases the first character with current-culture rules: "hELLO" gives "Hello",
            // or "HELLO" when restlowercase is false.
            return word.Substring(0, 1).ToUpper() + (restlowercase ? word.Substring(1).ToLower() : word.Substring(1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsBase64(this string text)
        {
            // Texts shorter than 10 characters are refused before any decode, so even a
            // well-formed 8-character Base64 text returns false.
            if (string.IsNullOrEmpty(text) || text.Length < 10)
                return false;
            // Padded Base64 always comes in groups of 4 characters; other lengths fail here
            // without the cost of an exception.
            if (text.Length % 4 != 0)
                return false;
            try
            {
                // The trial decode settles the rest; a FormatException lands in the catch and
                // gives false.
                Convert.FromBase64String(text);
                return true;
            }
            catch (Exception) { }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Base64Encode(this string plainText)
        {
            // Null and empty are returned as they are; otherwise the UTF-8 bytes are encoded.
            if (string.IsNullOrEmpty(plainText))
                return plainText;
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Base64Decode(this string base64EncodedData)
        {
            if (string.IsNullOrEmpty(base64EncodedData))
                return base64EncodedData;
            // There is no catch here, so invalid Base64 reaches the caller as the FormatException
            // from FromBase64String.
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ArrayToBase64String(this byte[] source)
        {
            if ((source == null) || (source.Length == 0))
                return string.Empty;
            return Convert.ToBase64String(source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ArrayFromBase64String(this string source)
        {
            // The empty cases are not symmetric: an empty array becomes an empty string, but an
            // empty string comes back as null, not as an empty array.
            if (string.IsNullOrEmpty(source))
                return null;
            return Convert.FromBase64String(source);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringByteArray(this byte[] source)
        {
            var encoding = new System.Text.UTF8Encoding();
            int size = source.Length;
            // Drops trailing zero bytes, as a fixed-size buffer leaves them: 16 bytes holding 5
            // bytes of text decode as just those 5, while zeros inside the text stay.
            while ((size >= 1) && (source[size - 1] == 0))
                 size--;

            // An empty or all-zero array yields an empty string.
            if (size == 0)
                return String.Empty;
            return encoding.GetString(source, 0, size);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDot(this double value)
        {
            // Formats with the current culture, then turns decimal commas into dots so the text is
            // the same under, say, German settings: 3,5 becomes 3.5.
            return value.ToString().Replace(",", ".");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringDot(this float value)
        {
            return value.ToString().Replace(",", ".");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SetFlag<T>(this Enum value, T flags)
        {
            // The enum's runtime type must equal T, so flags of another enum type are rejected
            // with ArgumentException.
            if (value.GetType() != typeof(T))
                throw new ArgumentException("Enum value and flags types don't match.");
            // Combines the values as Int32: with Read = 1 and Write = 2, Read.SetFlag(Write) gives
            // 3.
            return (T)Enum.ToObject(typeof(T), Convert.ToInt32(value) | Convert.ToInt32(flags));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T ClearFlag<T>(this Enum value, T flags)
        {
            if (value.GetType() != typeof(T))
                throw new ArgumentException("Enum value and flags types don't match.");
            int i_val = Convert.ToInt32(value);
            int i_flags = Convert.ToInt32(flags);
            // OR then XOR clears the bits whether or not they were set: 3 with flags 2 gives 3|2 =
            // 3, then 3^2 = 1; 1 with flags 2 gives 3, then 1, unchanged. XOR alone would turn an
            // absent bit on.
            i_val |= i_flags;
            i_val ^= i_flags;
            return (T)Enum.ToObject(typeof(T), i_val);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T SetOrClearFlag<T>(this Enum value, T flags, bool setflag)
        {
            if (value.GetType() != typeof(T))
                throw new ArgumentException("Enum value and flags types don't match.");
            int i_val = Convert.ToInt32(value);
            int i_flags = Convert.ToInt32(flags);
            // Always sets the bits first, then XOR clears them again when setflag is false, the
            // same trick as ClearFlag.
            i_val |= i_flags;
            if (!setflag)
                i_val ^= i_flags;
            return (T)Enum.ToObject(typeof(T), i_val);
        }

        /// <summary>The URL with the characters a URI may not hold escaped (spaces, umlauts ...), reserved ones kept.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EscapeUriString(this string url)
        {
#pragma warning disable SYSLIB0013
            return Uri.EscapeUriString(url);
#pragma warning restore SYSLIB0013
        }

        /// <summary>Only the letters A-Z, a-z and the digits of the text (e.g. for a file name); with blanks, spaces stay too.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StringAZ_09(this string text, bool blanks)
        {
            var sb = new System.Text.StringBuilder();
            // A null text is read as empty; only ASCII letters pass, so umlauts are dropped: "Köln
            // 2" gives "Kln2", or "Kln 2" with blanks. Tabs and other whitespace never pass.
            foreach (var c in text ?? "")
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || (blanks && c == ' '))
                    sb.Append(c);
            return sb.ToString();
        }
    }
}
