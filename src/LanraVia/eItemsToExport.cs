using System;

namespace LanraVia
{
    /// <summary>Which kinds of marks an export writes, combined as flags.</summary>
    [Flags]
    public enum eItemsToExport
    {
        Waypoints = 1 << 0,
        Tracks = 1 << 1
    }
}
