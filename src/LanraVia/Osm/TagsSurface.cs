using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Osm
{
    /// <summary>
    /// The OSM surface values (tag surface=...) and their one-byte index as stored in a Segment blob; index 0 means
    /// no or an unknown surface.
    /// </summary>
    public static class TagsSurface
    {
        static readonly string[] _names =
        {
            null, "paved", "asphalt", "concrete", "concrete:plates", "concrete:lanes", "paving_stones", "sett", "cobblestone",
            "unhewn_cobblestone", "metal", "wood", "stepping_stones", "unpaved", "compacted", "fine_gravel", "gravel", "rock",
            "pebblestone", "ground", "dirt", "earth", "grass", "grass_paver", "mud", "sand", "woodchips", "snow", "ice", "salt",
            "clay", "artificial_turf", "tartan",
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte GetIndex(string surface)
        {
            if (string.IsNullOrEmpty(surface)) return 0;
            int i = Array.IndexOf(_names, surface.Trim().ToLowerInvariant());
            return i > 0 ? (byte)i : (byte)0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName(byte index)
        {
            return index < _names.Length ? _names[index] : null;
        }
    }
}
