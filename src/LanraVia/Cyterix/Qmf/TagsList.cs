using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Cyterix.Qmf
{
    /// <summary>
    /// OSM tags given as comma-separated key=value pairs ("highway=primary,name=Main Street"), split into keys and
    /// values; an entry without '=' is a key with an empty value.
    /// </summary>
    public class TagsList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TagsList(string tags)
        {
            var k = new List<string>();
            var v = new List<string>();
            if (!string.IsNullOrEmpty(tags))
                foreach (var tag in tags.Split(','))
                {
                    if (tag.Length == 0)
                        continue;
                    int p = tag.IndexOf('=');
                    k.Add(p < 0 ? tag : tag.Substring(0, p));
                    v.Add(p < 0 ? "" : tag.Substring(p + 1));
                }
            K = k.ToArray();
            V = v.ToArray();
            AllKeyValues = new HashSet<string>(k);
        }

        public string[] K { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string[] V { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return K.Length; } }
        /// <summary>The keys that have a value in the list.</summary>
        public HashSet<string> AllKeyValues { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>The value of the first entry with the key; null when there is none.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetValueString(string key)
        {
            int i = System.Array.IndexOf(K, key);
            return i < 0 ? null : V[i];
        }

        /// <summary>The value of the key as a whole number; 0 when it is missing or not a number.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetValueInt(string key)
        {
            int.TryParse(GetValueString(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int value);
            return value;
        }

        /// <summary>The info text of a waypoint: the given text followed by one "key: value" line per tag.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToInfo(string info)
        {
            string s = info ?? "";
            for (int i = 0; i < Count; i++)
                HelperX.AddLine(ref s, V[i].Length == 0 ? K[i] : K[i] + ": " + V[i]);
            return s;
        }
    }
}
