namespace LanraVia.Db
{
    /// <summary>Flag bits of a waypoint (Waypoint.Flags) set by the live feeds: together (6) they mark a shared live
    /// position (Waypoint.IsSharedLocation).</summary>
    public static class eWaypointFlag
    {
        public const int Persisted = 2;
        public const int Favourite = 4;
    }
}
