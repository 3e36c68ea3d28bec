/*
 * Generates and checks hyphenated random keys, splits "{Id},{Key}" source strings, and converts
 * location records into waypoints. CreateRandomKey draws numbers through NextNumber until
 * IsProperKey accepts the result, and IsProperKeyList applies that check to each comma-separated
 * entry. RecordToWp writes the Source that GetId and GetKey split apart, and it and
 * UpdateWpFromRecord parse location text with StringToLocation, which reads the layout
 * LocationToString writes.
 */
namespace LanraVia.Live.Azure
{
    using LanraVia.Geo;
    using LanraVia.Db;
    using System.Runtime.CompilerServices;
    using System;
    using System.Security.Cryptography;

    public class HelperAzure
    {
        #region Keys and Ids

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateRandomKey()
        {
            string key = "";

            using (RandomNumberGenerator gen = RandomNumberGenerator.Create())
            {
                int iters = 0;
                // Each pass builds a fresh candidate, so the loop ends on the first accepted key;
                // after 1000 rejections the last candidate is returned even though it failed the
                // check.
                while (!IsProperKey(key))
                {
                    // protection agains infinite loops, inthe case of
                    // a programming error
                    if (iters >= 1000)
                        break;
                    iters++;

                    // Each number from 1 to 64999 becomes two to four lowercase hex digits (300
                    // gives "12c"), so a key is 8 to 14 characters; shorter ones fail
                    // IsProperKey's length test.
                    key = NextNumber(gen).ToString("x2");
                    key += "-" + NextNumber(gen).ToString("x2");
                    key += "-" + NextNumber(gen).ToString("x2");
                }
            }

            return key;
        }

        // returns a number from 1 to 64999
        private static int NextNumber(RandomNumberGenerator gen)
        {
            byte[] bytes = new byte[4];
            gen.GetBytes(bytes);
            // The unsigned value modulo 64999 lies in 0 to 64998, so adding one gives 1 to 64999,
            // which always fits in an int.
            return 1 + (int)(BitConverter.ToUInt32(bytes, 0) % 64999);
        }

        // keys copied as Azure URLs and Code parts, are prone to typing mistakes
        // use simple heuristics to validate the keys somewhat
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsProperKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key) || key.Length < 10)
                return false;

            string numbers = "01234567890";
            string chars = "abcdefghijklmnopqrstuvwxyz-";

            int digit_counter = 0;
            int chars_counter = 0;
            int sequental_characters = 0;
            char prev_char = '<';
            int prev_diff = 0;
            // Lowercasing lets uppercase input pass; any character other than a digit, a letter or
            // a hyphen rejects the key at once.
            foreach (char ch in key.ToLower())
            {
                if (numbers.IndexOf(ch) >= 0)
                    digit_counter++;
                else if (chars.IndexOf(ch) >= 0)
                    chars_counter++;
                else
                    return false;

                int diff = Math.Abs(ch - prev_char);
                // The absolute difference counts rising and falling steps alike, so five
                // characters in a one-step run, such as "abcde", "54321" or "ababa", bring the
                // counter to 3 and reject the key.
                if (diff == 1 && prev_diff == 1)
                {
                    sequental_characters++;
                    if (sequental_characters == 3)
                        return false;
                }
                else
                {
                    sequental_characters = 0;
                }

                prev_char = ch;
                prev_diff = diff;
            }

            // Hyphens count as characters, so "12c-4f0-9a1" passes with six digits and five
            // characters.
            if (digit_counter < 5 || chars_counter < 5)
                return false;

            return true;
        }

        // Provided key can contain one or more keys (comma separated)
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsProperKeyList(string keylist)
        {
            if (string.IsNullOrWhiteSpace(keylist) || keylist.Length < (5 + 2 + 1))
                return false;

            // An empty entry from a doubled or trailing comma fails IsProperKey and so fails the
            // whole list.
            var keys = keylist.Split(',');
            foreach (var k in keys)
            {
                if (!IsProperKey(k.Trim()))
                    return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetKey(string source)
        {
            // the source is always in the form of:
            // {Id},{Key}

            string[] parts = source.Split(',');
            // A source with no comma or more than one yields an empty string, and GetId splits the
            // same way.
            if (parts.Length == 2)
                return parts[1];

            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetId(string source)
        {
            // the source is always in the form of:
            // {Id},{Key}

            string[] parts = source.Split(',');
            if (parts.Length == 2)
                return parts[0];

            return string.Empty;
        }
        #endregion

        #region Location functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string LocationToString(Coordinate loc)
        {
            // Fields are joined by ", " in the order StringToLocation reads them, ending with
            // DateTime.ToString() text.
            return Units.FormatDouble7US(loc.Latitude) + ", " +
                   Units.FormatDouble7US(loc.Longitude) + ", " +
                   Units.FormatDouble1US(loc.Altitude) + ", " +
                   Units.FormatDouble1US(loc.Speed) + ", " +
                   Units.FormatDouble1US(loc.Course) + ", " + 
                   loc.Datetime.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Coordinate StringToLocation(string loc)
        {
            var result = new Coordinate();

            string[] parts = loc.Split(',');
            // With fewer than six parts the default Coordinate is returned; extra parts are
            // ignored, and an unparsable date leaves Datetime at its default.
            if (parts != null && parts.Length >= 6)
            {
                result.Latitude = Units.StringToDouble(parts[0]);
                result.Longitude = Units.StringToDouble(parts[1]);
                result.Altitude = Units.StringToDouble(parts[2]);
                result.Speed = Units.StringToDouble(parts[3]);
                result.Course = Units.StringToDouble(parts[4]);
                DateTime d;

                if (DateTime.TryParse(parts[5], out d))
                    result.Datetime = d;
            }
            return result;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Waypoint RecordToWp(LocationRecordFull loc, string key, int idcat)
        {
            // Source stores "{Id},{Key}" for GetId and GetKey; Datetime is the update time plus
            // one second, matching UpdateWpFromRecord.
            var new_wp = new Waypoint
            {
                IdCat = idcat,
                Flags = 6,
                Symbol = "g16a_arrow2",
                Source = loc.Id + "," + key,
                Color1 = HelperX.Argb2Color(255, 255, 0, 0),
                Name = loc.Name,
                Info = loc.Message,
                Coordinate = StringToLocation(loc.Location),
                Datetime = loc.__updatedAt.AddSeconds(1)
            };

            return new_wp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateWpFromRecord(Waypoint existing_wp, LocationRecordFull new_location)
        {
            // Only position, name, info and time change; category, flags, symbol, color and Source
            // keep their values.
            existing_wp.Coordinate = StringToLocation(new_location.Location);
            existing_wp.Name = new_location.Name;
            existing_wp.Info = new_location.Message;
            existing_wp.Datetime = new_location.__updatedAt.AddSeconds(1);
        }
        #endregion
    }
}
