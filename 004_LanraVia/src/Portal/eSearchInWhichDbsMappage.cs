using System;

namespace LanraVia.Portal
{
    /// <summary>Where the map page's search looks: the maps shown, the local databases, the online portal.</summary>
    [Flags]
    public enum eSearchInWhichDbsMappage
    {
        CurrentMap = 1,
        LocalDbs = 2,
        OnlinePortal = 4,
        InstantDatabase = 8,
        OnlyOfflineMaps = 16,
        OnlyOnlineMaps = 32,
        OnlyMapPois = 64,

        OnlyVisibleMap = CurrentMap,
        Databases = LocalDbs,
        All = CurrentMap | LocalDbs | OnlinePortal,
    }
}
