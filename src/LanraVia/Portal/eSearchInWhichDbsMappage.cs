using System;

namespace LanraVia.Portal
{
    /// <summary>
    /// What a search from the map page covers, combined as flags: the loaded vector maps, the local databases, the
    /// online portal. The settings page offers All, Databases, InstantDatabase and OnlyVisibleMap.
    /// </summary>
    [Flags]
    public enum eSearchInWhichDbsMappage
    {
        CurrentMap = 1 << 0,
        LocalDbs = 1 << 1,
        OnlinePortal = 1 << 2,
        InstantDatabase = 1 << 3,
        OnlyOfflineMaps = 1 << 4,
        OnlyOnlineMaps = 1 << 5,
        OnlyMapPois = 1 << 6,
        OnlyVisibleMap = CurrentMap,
        Databases = LocalDbs,
        All = CurrentMap | LocalDbs | OnlinePortal
    }
}
