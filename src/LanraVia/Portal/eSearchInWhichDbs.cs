using System;

namespace LanraVia.Portal
{
    /// <summary>Which databases, mark kinds and map contents a database search covers, combined as flags.</summary>
    [Flags]
    public enum eSearchInWhichDbs
    {
        None = 0,
        Wps = 1 << 0,
        Routes = 1 << 1,
        Tracks = 1 << 2,
        Maps = 1 << 3,
        Categories = 1 << 4,
        Destinations = 1 << 5,
        Favourites = 1 << 6,
        Qmvs = 1 << 7,
        OnlyOfflineMaps = 1 << 8,
        OnlyOnlineMaps = 1 << 9,
        OnlyPois = 1 << 10,
        OnlyTowns = 1 << 11,
        OnlyStreets = 1 << 12
    }
}
