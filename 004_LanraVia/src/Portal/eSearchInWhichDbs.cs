using System;

namespace LanraVia.Portal
{
    /// <summary>Which data of the local databases a search looks in.</summary>
    [Flags]
    public enum eSearchInWhichDbs
    {
        None = 0,
        Wps = 1,
        Favourites = 2,
        Destinations = 4,
        Routes = 8,
        Tracks = 16,
        Maps = 32,
        Categories = 64,
        Qmvs = 128,
        OnlyOfflineMaps = 256,
        OnlyOnlineMaps = 512,
        OnlyPois = 1024,
        OnlyTowns = 2048,
        OnlyStreets = 4096,
    }
}
